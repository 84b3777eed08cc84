/*
 * Builds and drives the CMMB EVM measurement's screen: a measurement bar plus eight result views,
 * all reading from the parent measurement's shared data dictionary. The constructor runs in a
 * fixed order: it fetches the parameters, fills the bar and subscribes it to parameter changes,
 * then sets the soft panel, creates the views and collects the graph table. Parameter-change
 * handlers and Activate rewrite the bar's text cells, and a change of the DispViewType parameter
 * selects which view is active. DrawResults redraws only the active view while holding the
 * measurement's SyncRoot, then clears IsResultsUpdated. Front-panel key overrides open soft panels
 * and bind their scale buttons to the parameters of the focused window in the active view.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils.Interop;
using Keysight.SA.Data;
using Agilent.SA.Types;
using ENVIRONMENT_VARIABLE = Agilent.SA.Types.ENVIRONMENT_VARIABLE;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using static Agilent.SA.Measurements.DigitalVideoEvm.DvbtcEVMHelpers;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    [DesignerCategory("")]                              // Preclude VS.NET logic
    public class CMMBEvmViewContainer : MeasurementViewContainer
    {
        #region Public Properties
        /// <summary>
        /// Delegate signature that matches SwitchToView and SwitchFromViewOff, both of which take
        /// the peak table view as their candidate.
        /// </summary>
        protected delegate void SwitchViewDelegate(PeakTableView candidateView);

        /// <summary>
        /// Returns the measurement that the two-argument constructor cast from its IMeasurement
        /// argument; it stays null when the parameterless constructor is used.
        /// </summary>
        public CMMBEvmMeasurement ParentMeas { get { return m_ParentMeas; } }
        #endregion

        #region Events

        /// <summary>
        /// Raised near the end of a DrawResults pass that gets past its null check on the parent
        /// measurement, while SyncRoot is still held and after IsResultsUpdated has been reset to
        /// false.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #endregion
        #region Private Variables and constant
        /// <summary>
        /// Designer component container created by InitializeComponent and released in Dispose when
        /// disposing is true.
        /// </summary>
        private IContainer components = null;
        private CMMBEvmMeasurement m_ParentMeas;
        /// <summary>
        /// Flattened array of display graphs built by CreateGraphTables; the constructor passes
        /// only the polar view, so only that view's graphs are collected.
        /// </summary>
        private DisplayBase[] m_Graphs;
        /// <summary>
        /// The parent measurement's data dictionary. Every parameter field below is looked up from
        /// it by name, and several handlers check those fields for null before using them.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Platform settings table read from the PlatformDatabase entry of the data dictionary as a
        /// Hashtable.
        /// </summary>
        private System.Collections.Hashtable m_Platform;
        /// <summary>
        /// Top-docked bar whose text cells A3, F2, G2 and AB this class writes. It is created in
        /// InitializeDataObjects and positioned, filled and added to Controls in InitializeMBandAF,
        /// so those two methods must run in that order.
        /// </summary>
        private DigitalVideoCommonMeasBar m_MeasurementBar;
        /// <summary>
        /// Termination provider built from the data dictionary; the same instance is also assigned
        /// to the base TerminationProvider property.
        /// </summary>
        protected DVBTerminationProvider m_soAppsTerminationProvider;

        // Data Objects connected with measurement bar
        private IBooleanParameter m_isPausing;

        //database for selecting view format
        private IEnumParameter m_ViewType;
        /// <summary>
        /// This measurement's own graticule flag; UpdateGraticuleState copies the system-wide
        /// GraticuleState into it each time that parameter changes.
        /// </summary>
        protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// System-wide graticule state; the change handler is attached only when this lookup is not
        /// null.
        /// </summary>
        protected IBooleanParameter m_SystemGraticuleOn;
        /// <summary>
        /// Center Frequency parameter; InitializeMBandAF also makes Center Frequency the initially
        /// selected active function by looking it up again by name.
        /// </summary>
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// Equalization on/off flag; when true, measurement bar cell A3 reads "EQ", and otherwise
        /// it is blank.
        /// </summary>
        private IBooleanParameter m_EQState;
        /// <summary>
        /// This parameter and the six below it decide the bar's CellG2 and CellF2 text;
        /// OnLCHSlotIndex_ValueChanged is subscribed to each of them and to m_SyncCurrSlot.
        /// </summary>
        private IEnumParameter m_CMMBEVMMeasType;
        private IEnumParameter m_CMMBPLCHType;
        private IIntParameter m_CMMBSLCHIndex;
        private IEnumParameter m_PLCHModType;
        private IIntParameter m_CMMBTimeSlotStart;
        private IIntParameter m_CMMBTimeSlotLen;
        private IEnumParameter m_modType;
        
        /// <summary>
        /// Slot number shown in CellG2 when the trigger source is Free; the value -999 is displayed
        /// as "---" instead of a number.
        /// </summary>
        private IIntParameter m_SyncCurrSlot;
        /// <summary>
        /// Flag bound to the _EnforceAutoAtten dictionary entry; it is fetched with the other
        /// parameters in InitializeDataObjects.
        /// </summary>
        private IBooleanParameter m_EnforceAtten;

        /// <summary>
        /// Forwards the Marker and Peak Search keys; it is created last in the constructor, after
        /// the views exist, and uses the measurement's MarkerDataHandler.
        /// </summary>
        MarkerUIHandler m_markerUIHandler;

        // Views
        private PolarView m_PolarView;
        /// <summary>
        /// Each view is created once in CreateViews and kept for the container's lifetime;
        /// SwitchView activates one of them, and DrawResults draws only the one matching
        /// DispViewType.
        /// </summary>
        private QuadView m_QuadView;
        private ChannelImpulseRespView m_ChanImpulseRespView;
        private ChannelFreqResponseView m_FreqResponseView;
        private NumericResultView m_NumericResultView;
        private SpectralFlatnessView m_SpecFlatView;
        private MERvsSlotView m_MERvsSlotView;
        private PeakTableView m_PeakTableView;

        // View Names
        private const string PolarViewName = "Polar View";
        /// <summary>
        /// Display names assigned to three more views in CreateViews alongside PolarViewName; the
        /// other four views get literal names there.
        /// </summary>
        private const string QuadViewName = "IQ Error";
        private const string ChanImpuleseRespViewName = "Channel Impulse Response";
        private const string FreqResponseViewName = "Channel Frequency Response";
        #endregion

        #region Public Methods
        /// <summary>
        /// Parameterless constructor that only sets up the designer components; it fetches no
        /// parameters and creates no bar, views or handlers, and m_ParentMeas and m_data stay null.
        /// </summary>
        public CMMBEvmViewContainer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The order of the steps matters: m_data must be set before InitializeDataObjects, that
        /// method creates the bar InitializeMBandAF fills, and CreateViews must run before
        /// CreateGraphTables reads m_PolarView's graphs.
        /// </summary>
        public CMMBEvmViewContainer(IMeasurement theMeas, IApplicationView parentView):base(theMeas, parentView)
        {
            // Get View type from ParentMeasurement
            m_ParentMeas = (CMMBEvmMeasurement)theMeas;
            // Every later lookup goes through this dictionary, so it is assigned before any
            // initialization step runs.
            m_data = m_ParentMeas.DataDictionary;
            

            // SafeGet is typed to Hashtable for this entry; the result is stored as a field.
            m_Platform = m_data.SafeGet<Hashtable>("PlatformDatabase");

            // Create a new DVBTerminationProvider and pass it to the base class.
            m_soAppsTerminationProvider = new DVBTerminationProvider(m_data);
            // The base container receives the same provider instance that is kept in
            // m_soAppsTerminationProvider.
            TerminationProvider = m_soAppsTerminationProvider;

            OfdmaColorUtilities ofCol = new OfdmaColorUtilities();

            InitializeComponent();

            // Create Data Objects
            InitializeDataObjects();

            // Create Measurement Bar and AF Display
            InitializeMBandAF();

            // Create Soft Panel Data and Hashing
            CreateSoftPanels();

            // Setup Help Context
            SetupSoftPanelHelpContext();

            // Create Views
            CreateViews();
            // Create Graphs
            CreateGraphTables(new IGraphContainer[] {m_PolarView});

            // The marker handler is created after the views and bar exist and is given this
            // container and the measurement's marker data handler.
            m_markerUIHandler = new MarkerUIHandler(m_data, this, m_ParentMeas.MarkerDataHandler);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the base class is told
            // in either case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// When the container is activated, the bar text is rebuilt from current parameter values:
        /// the EQ cell first, then the slot and modulation cells once for each parameter that feeds
        /// them.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // m_EQState is passed only as the sender; the handler reads the field directly and not
            // its arguments.
            OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
            // The handler ignores its sender, so each of these calls recomputes CellG2 and CellF2
            // from all the parameters at their current values.
            OnLCHSlotIndex_ValueChanged(m_CMMBEVMMeasType, EventArgs.Empty);
            OnLCHSlotIndex_ValueChanged(m_CMMBPLCHType, EventArgs.Empty);
            OnLCHSlotIndex_ValueChanged(m_CMMBSLCHIndex, EventArgs.Empty);
            OnLCHSlotIndex_ValueChanged(m_PLCHModType, EventArgs.Empty);
            OnLCHSlotIndex_ValueChanged(m_CMMBTimeSlotStart, EventArgs.Empty);
            OnLCHSlotIndex_ValueChanged(m_CMMBTimeSlotLen, EventArgs.Empty);
            OnLCHSlotIndex_ValueChanged(m_modType, EventArgs.Empty);
            OnLCHSlotIndex_ValueChanged(m_SyncCurrSlot, EventArgs.Empty);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CMMBEvmViewContainer";
        }

        /// <summary>
        /// Looks up every parameter this container reads, creates the measurement bar, and
        /// subscribes view switching and graticule mirroring. It must run before InitializeMBandAF,
        /// which uses both the fields and the bar.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Data Objects, Database for View Format
            m_ViewType = m_data.SafeGet<IEnumParameter>("DispViewType");

            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_SystemGraticuleOn = m_data.SafeGet<IBooleanParameter>("GraticuleState");

            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");

            m_EnforceAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");

            m_EQState = m_data.SafeGet<IBooleanParameter>("Equalization");

            // The bar is created here, not in InitializeMBandAF, because that method starts by
            // setting properties on it.
            m_MeasurementBar = new DigitalVideoCommonMeasBar(m_ParentMeas, "CMMB", false, false, true, false, true, true);

            m_CMMBEVMMeasType = m_data.SafeGet<IEnumParameter>("EVM Meas Type");
            m_CMMBPLCHType = m_data.SafeGet<IEnumParameter>("PLCHType");
            m_CMMBSLCHIndex = m_data.SafeGet<IIntParameter>("SLCH Number");
            m_PLCHModType = m_data.SafeGet<IEnumParameter>("PLCHModTypeDet");
            m_CMMBTimeSlotStart = m_data.SafeGet<IIntParameter>("Time Slot Start");
            m_CMMBTimeSlotLen = m_data.SafeGet<IIntParameter>("Time Slot Len");
            m_modType = m_data.SafeGet<IEnumParameter>("ModType");
            m_SyncCurrSlot = m_data.SafeGet<IIntParameter>("SyncCurrentSlot");

            // Any change of DispViewType goes through ViewSwitch_ValueChanged to SwitchView, which
            // chooses the active view.
            EventConnectionManager.Add(m_ViewType, ViewSwitch_ValueChanged);

            // Subscribing is skipped when the dictionary has no GraticuleState entry, so
            // m_GraticuleOn is then never updated from it.
            if (m_SystemGraticuleOn != null)
            {
                EventConnectionManager.Add(m_SystemGraticuleOn, UpdateGraticuleState);
            }
        }

        /// <summary>
        /// Rebuilds the bar's slot/channel cell (CellG2) and modulation cell (CellF2) for the
        /// current EVM measurement type. It is subscribed to every slot-related parameter and reads
        /// them all on each call, so the caller's sender is irrelevant.
        /// </summary>
        public void OnLCHSlotIndex_ValueChanged(object sender, EventArgs e)
        {
            // The update is posted through ControlsHelper.SafeBeginInvoke on this control instead
            // of running inline, so the bar is written from that delegate.
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // If any of the seven required parameters is missing, only CellG2 is blanked and
                // CellF2 keeps whatever text it had.
                if (m_CMMBEVMMeasType != null && m_CMMBPLCHType != null && m_CMMBSLCHIndex != null && m_PLCHModType != null && m_CMMBTimeSlotStart != null && m_CMMBTimeSlotLen != null && m_modType != null)
                {
                    if (m_CMMBEVMMeasType.Value.Equals(enumEVMMeasType.Normal))
                    {

                        // With a trigger other than Free, the configured slot range is shown; with
                        // Free, the reported current slot from m_SyncCurrSlot is shown instead.
                        if (!m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Free))
                        {
                            if (m_CMMBTimeSlotLen.Value.Equals(1))
                            {
                                m_MeasurementBar.CellG2 = "TimeSlot: " + m_CMMBTimeSlotStart.Value.ToString();
                            }
                            else
                            {
                                // For a range the last slot is start plus length minus one; for
                                // example, start 3 and length 4 give "TimeSlot: 3-6", while length
                                // 1 takes the branch above and gives "TimeSlot: 3".
                                m_MeasurementBar.CellG2 = "TimeSlot: " + m_CMMBTimeSlotStart.Value.ToString() + "-" + (m_CMMBTimeSlotStart.Value + m_CMMBTimeSlotLen.Value - 1);
                            }
                        }
                        else
                        {
                            if (m_SyncCurrSlot != null)
                            {
                                // -999 is displayed as "TimeSlot: ---"; if m_SyncCurrSlot itself
                                // is null, CellG2 is left unchanged in the Free case.
                                if (m_SyncCurrSlot.Value == -999)
                                {
                                    m_MeasurementBar.CellG2 = "TimeSlot: ---";
                                }
                                else
                                {
                                    m_MeasurementBar.CellG2 = "TimeSlot: " + m_SyncCurrSlot.Value.ToString();
                                }
                            }
                        }

                        // In Normal mode the modulation text comes from ModType, while Grand mode
                        // below uses the detected PLCHModTypeDet.
                        m_MeasurementBar.CellF2 = "Mod Format: " + m_modType.Value.ToString();
                    }
                    else if (m_CMMBEVMMeasType.Value.Equals(enumEVMMeasType.Grand))
                    {
                        if (m_CMMBPLCHType.Value.Equals(enumPLCHType.SLCH))
                        {
                            // The SLCH index is appended with no separator, so index 2 shows as
                            // "PLCH: SLCH2".
                            m_MeasurementBar.CellG2 = "PLCH: SLCH" + m_CMMBSLCHIndex.Value.ToString();

                        }
                        else
                        {
                            m_MeasurementBar.CellG2 = "PLCH: CLCH";
                        }
                        m_MeasurementBar.CellF2 = "Mod Format: " + m_PLCHModType.Value.ToString();

                    }
                    else
                    {
                        // Any measurement type other than Normal or Grand shows "Frame" and clears
                        // the modulation cell.
                        m_MeasurementBar.CellG2 = "Frame";
                        m_MeasurementBar.CellF2 = "";
                    }
                }
                else
                {
                    // Only reached when a required parameter is null; CellF2 is not touched here.
                    m_MeasurementBar.CellG2 = "";
                }
            });
        }

        /// <summary>
        /// Sets CellA3 to "EQ" when equalization is on and blanks it when it is off or when the
        /// Equalization parameter is missing; the write is posted through SafeBeginInvoke like the
        /// slot handler.
        /// </summary>
        public void OnEQState_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_EQState != null)
                {
                    if (m_EQState.Value)
                    {
                        m_MeasurementBar.CellA3 = "EQ";
                    }
                    else
                    {
                        m_MeasurementBar.CellA3 = "";
                    }
                }
                else
                {
                    m_MeasurementBar.CellA3 = string.Empty;
                }
            });
        }


        /// <summary>
        /// Positions the measurement bar, writes its initial cell text, subscribes the bar's
        /// handlers, and attaches it to this control. It must run after InitializeDataObjects has
        /// created m_MeasurementBar and fetched the parameters.
        /// </summary>
        private void InitializeMBandAF()
        {
            // Set Measurement Bar Location
            m_MeasurementBar.BackColor = SystemColors.Control;
            m_MeasurementBar.Dock = DockStyle.Top;
            m_MeasurementBar.Location = new Point(0, 0);
            
            // CellA3 is set synchronously here so it has text at once; the handler call below sets
            // it again through SafeBeginInvoke.
            if (m_EQState != null)
            {
                if (m_EQState.Value)
                {
                    m_MeasurementBar.CellA3 = "EQ";
                }
                else
                {
                    m_MeasurementBar.CellA3 = "";
                }
            }
            else
            {
                m_MeasurementBar.CellA3 = string.Empty;
            }
            
            //Add value changed event
            if (m_EQState != null)
            {
                // Subscribing keeps CellA3 in step with later Equalization changes; the immediate
                // call is made in addition to the inline setting above.
                EventConnectionManager.Add(m_EQState, OnEQState_ValueChanged);
                OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
            }

            // This inline pass writes only CellG2 and, in Grand mode, omits nothing but CellF2;
            // the handler calls further down also fill CellF2 once their posted delegates run.
            if (m_CMMBEVMMeasType != null && m_CMMBPLCHType != null && m_CMMBTimeSlotStart != null && m_CMMBTimeSlotLen != null && m_CMMBSLCHIndex != null)
            {
                if (m_CMMBEVMMeasType.Value.Equals(enumEVMMeasType.Normal))
                {

                    if (!m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Free))
                    {
                        if (m_CMMBTimeSlotLen.Value.Equals(1))
                        {
                            m_MeasurementBar.CellG2 = "TimeSlot: " + m_CMMBTimeSlotStart.Value.ToString();
                        }
                        else
                        {
                            m_MeasurementBar.CellG2 = "TimeSlot: " + m_CMMBTimeSlotStart.Value.ToString() + "-" + (m_CMMBTimeSlotStart.Value + m_CMMBTimeSlotLen.Value - 1);
                        }
                    }
                    else
                    {
                        if (m_SyncCurrSlot != null)
                        {
                            if (m_SyncCurrSlot.Value == -999)
                            {
                                m_MeasurementBar.CellG2 = "TimeSlot: ---";
                            }
                            else
                            {
                                m_MeasurementBar.CellG2 = "TimeSlot: " + m_SyncCurrSlot.Value.ToString();
                            }
                        }
                    }
                }
                else if (m_CMMBEVMMeasType.Value.Equals(enumEVMMeasType.Grand))
                {
                    if (m_CMMBPLCHType.Value.Equals(enumPLCHType.SLCH))
                    {
                        m_MeasurementBar.CellG2 = "PLCH: SLCH" + m_CMMBSLCHIndex.Value.ToString();

                    }
                    else
                    {
                        m_MeasurementBar.CellG2 = "PLCH: CLCH";
                    }

                }
                else
                {
                    m_MeasurementBar.CellG2 = "";
                }
            }

            if (m_CMMBEVMMeasType != null && m_CMMBPLCHType != null && m_CMMBTimeSlotStart != null && m_CMMBTimeSlotLen != null && m_CMMBSLCHIndex != null)
            {
                // Each slot-related parameter is subscribed to the same handler and then triggers
                // it once, so the bar reflects current values even if nothing changes later;
                // m_PLCHModType, m_modType and m_SyncCurrSlot are subscribed without their own
                // null check here.
                EventConnectionManager.Add(m_CMMBEVMMeasType, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_CMMBEVMMeasType, EventArgs.Empty);
                EventConnectionManager.Add(m_CMMBPLCHType, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_CMMBPLCHType, EventArgs.Empty);
                EventConnectionManager.Add(m_CMMBSLCHIndex, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_CMMBSLCHIndex, EventArgs.Empty);
                EventConnectionManager.Add(m_PLCHModType, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_PLCHModType, EventArgs.Empty);
                EventConnectionManager.Add(m_CMMBTimeSlotStart, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_CMMBTimeSlotStart, EventArgs.Empty);
                EventConnectionManager.Add(m_CMMBTimeSlotLen, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_CMMBTimeSlotLen, EventArgs.Empty);
                EventConnectionManager.Add(m_modType, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_modType, EventArgs.Empty);
                EventConnectionManager.Add(m_SyncCurrSlot, OnLCHSlotIndex_ValueChanged);
                OnLCHSlotIndex_ValueChanged(m_SyncCurrSlot, EventArgs.Empty);
            }

            // The bar is added to Controls and its own value-changed events are registered through
            // the same EventConnectionManager before the base MeasurementBar property is set.
            this.Controls.Add(m_MeasurementBar);
            m_MeasurementBar.InitializeValueChangedEvents(this.EventConnectionManager);
            this.MeasurementBar = m_MeasurementBar;

            // After the associations are updated, Center Frequency becomes the selected active
            // function, matching the frequency panel that CreateSoftPanels makes the default.
            UpdateAssociations();
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// The default soft panel type is the DVB frequency panel, which is also the panel the
        /// Frequency key opens.
        /// </summary>
        private void CreateSoftPanels()
        {
            // Default Soft Panel
            DefaultPanel = typeof (DVBFreqPanelInfo);
        }

        private void SetupSoftPanelHelpContext()
        {
            
        }

        /// <summary>
        /// Creates the eight views in a fixed order, names each one, and registers it with AddView.
        /// Seven views are docked to fill, and the polar view is made both the active and the
        /// default view.
        /// </summary>
        private void CreateViews()
        {
            // Polar View
            m_PolarView = new PolarView(m_ParentMeas, this);
            m_PolarView.ViewName = PolarViewName;
            m_PolarView.Dock = DockStyle.Fill;
            AddView(m_PolarView);

            // Quadature View
            m_QuadView = new QuadView(m_ParentMeas, this);
            m_QuadView.ViewName = QuadViewName;
            m_QuadView.Dock = DockStyle.Fill;
            AddView(m_QuadView);

            // Channel impulse response View
            m_ChanImpulseRespView = new ChannelImpulseRespView(m_ParentMeas, this);
            m_ChanImpulseRespView.ViewName = ChanImpuleseRespViewName;
            m_ChanImpulseRespView.Dock = DockStyle.Fill;
            AddView(m_ChanImpulseRespView);

            // Channel frequency response View
            m_FreqResponseView = new ChannelFreqResponseView(m_ParentMeas, this);
            m_FreqResponseView.ViewName = FreqResponseViewName;
            m_FreqResponseView.Dock = DockStyle.Fill;
            AddView(m_FreqResponseView);

            // Numeric Result View
            m_NumericResultView = new NumericResultView(m_ParentMeas, this);
            m_NumericResultView.ViewName = "Numeric Results Summary";
            m_NumericResultView.Dock = DockStyle.Fill;
            AddView(m_NumericResultView);

            // Spectral Flatness View
            m_SpecFlatView = new SpectralFlatnessView(m_ParentMeas, this);
            m_SpecFlatView.ViewName = "Spectral Flatness";
            m_SpecFlatView.Dock = DockStyle.Fill;
            AddView(m_SpecFlatView);

            // MER vs Slot View
            m_MERvsSlotView = new MERvsSlotView(m_ParentMeas, this);
            m_MERvsSlotView.ViewName = "MER vs. TS";
            m_MERvsSlotView.Dock = DockStyle.Fill;
            AddView(m_MERvsSlotView);

            //Peak Table View
            m_PeakTableView = new PeakTableView(m_ParentMeas, this);
            m_PeakTableView.ViewName = "Peak Table";
            AddView(m_PeakTableView);
            // A PeakTableOn change is routed to PeakTableOnOffChanged, which swaps between the
            // peak table and the channel impulse response view only while ChannelImpulseResp is
            // the selected view type.
            IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            EventConnectionManager.Add(isPeakTableOn, PeakTableOnOffChanged);

            // Set Default View
            ActiveView(m_PolarView);

            // The polar view is also the fallback in SwitchView and DrawResults for any view type
            // not listed there.
            DefaultView = m_PolarView;
        }

        /// <summary>
        /// Handles DispViewType changes by posting SwitchView through SafeBeginInvoke on this
        /// control rather than switching inline.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                SwitchView();
            });
        }

        /// <summary>
        /// Maps the DispViewType value to one of the stored views and activates it. The
        /// ChannelImpulseResp type has two possible views depending on PeakTableOn.
        /// </summary>
        private void SwitchView()
        {
            IBooleanParameter isUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
            // IsResultsUpdated is set first so the next DrawResults has a fresh-results flag; the
            // polar view in particular redraws only when this flag is true.
            isUpdated.Value = true;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Polar:
                    ActiveView(m_PolarView);
                break;

                case ViewType.IQError:
                    ActiveView(m_QuadView);
                break;

                // With the peak table on, its data displays are first prepared through
                // SwitchToViewHandler, and then it is activated in place of the impulse response
                // view.
                case ViewType.ChannelImpulseResp:
                    IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
                    if(isPeakTableOn.Value)
                    {
                        SwitchToViewHandler(m_PeakTableView);
                        ActiveView(m_PeakTableView);
                    }
                    else
                        ActiveView(m_ChanImpulseRespView);
                break;

                case ViewType.ChanFreqResp:
                    ActiveView(m_FreqResponseView);
                break;

                case ViewType.MERvsSymbol:
                    ActiveView(m_MERvsSlotView);
                break;

                case ViewType.NumericResultsSummary:
                    ActiveView(m_NumericResultView);
                break;

                case ViewType.SpectralFlatness:
                    ActiveView(m_SpecFlatView);
                break;

                // Unknown view types fall back to the polar view.
                default:
                    ActiveView(m_PolarView);
                break;
            }
        }
        /// <summary>
        /// Callback handed to the Y-scale soft panel by ProcessAmplitudeKey; it expects that panel
        /// as sender and binds its reference value, per-division, reference position and auto-scale
        /// buttons to the parameters of the focused window. Any other sender leaves the buttons
        /// untouched.
        /// </summary>
        private void OnAmplitudePressed(object sender, EventArgs e)
        {
            YScalePanelInfo theControl = sender as YScalePanelInfo;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:

                    // Only the MER window of the IQ error view has Y-scale parameters here; the
                    // other quad windows leave the panel's buttons as they are.
                    if (theControl != null)
                    {
                        QuadWindowTypeEnum quadFocus = m_QuadView.WindowFocus;
                        switch (quadFocus)
                        {
                            case QuadWindowTypeEnum.MER:
                                // The reference value and per-division parameters depend on
                                // YScaleType: the LOG scale uses the Log MER entries and any other
                                // scale uses the Lin EVM entries, while position and auto-scaling
                                // use the Log MER entries in both cases.
                                if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.LOG))
                                {
                                    theControl.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                                    theControl.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                                }
                                else
                                {
                                    theControl.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                                    theControl.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                                }
                                theControl.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                                // Help contexts are set together with the parameter bindings so
                                // that each button's help follows the parameter it now edits.
                                theControl.YScaleRefValueButton.HelpContext = 40103;
                                theControl.YScaleDivButton.HelpContext = 40110;
                                theControl.YScaleRefPosButton.HelpContext = 40119;
                                theControl.AutoScalingButton.HelpContext = 40125;
                                break;
                            case QuadWindowTypeEnum.IQDiagram:
                            case QuadWindowTypeEnum.Constellation:
                            case QuadWindowTypeEnum.EVM:
                            default:
                                break;
                        }
                    }
                    break;

                // Each channel frequency response window (amplitude, phase, group delay) has its
                // own parameter set and its own help context numbers.
                case ViewType.ChanFreqResp:

                    if (theControl != null)
                    {
                        ChannelFreqResponseWindowTypeEnum chanFreqRespFocus = m_FreqResponseView.WindowFocus;
                        switch (chanFreqRespFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.Amplitude:
                                theControl.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                                theControl.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                                theControl.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                                theControl.YScaleRefValueButton.HelpContext = 40104;
                                theControl.YScaleDivButton.HelpContext = 40111;
                                theControl.YScaleRefPosButton.HelpContext = 40120;
                                theControl.AutoScalingButton.HelpContext = 40126;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.Phase:
                                theControl.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                                theControl.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                                theControl.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

                                theControl.YScaleRefValueButton.HelpContext = 40105;
                                theControl.YScaleDivButton.HelpContext = 40112;
                                theControl.YScaleRefPosButton.HelpContext = 40121;
                                theControl.AutoScalingButton.HelpContext = 40127;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.GrpDelay:
                                theControl.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                                theControl.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                                theControl.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

                                theControl.YScaleRefValueButton.HelpContext = 40106;
                                theControl.YScaleDivButton.HelpContext = 40113;
                                theControl.YScaleRefPosButton.HelpContext = 40122;
                                theControl.AutoScalingButton.HelpContext = 40128;
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                // The impulse response view has one Y-axis parameter set, so no window focus is
                // checked; this case also applies while the peak table is displayed.
                case ViewType.ChannelImpulseResp:

                    if (theControl != null)
                    {
                        theControl.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                        theControl.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                        theControl.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                        theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

                        theControl.YScaleRefValueButton.HelpContext = 40107;
                        theControl.YScaleDivButton.HelpContext = 40114;
                        theControl.YScaleRefPosButton.HelpContext = 40123;
                        theControl.AutoScalingButton.HelpContext = 40129;
                    }
                    break;

                case ViewType.SpectralFlatness:

                    if (theControl != null)
                    {
                        SpectralFlatnessWindowTypeEnum specFlatFocus = m_SpecFlatView.WindowFocus;
                        switch (specFlatFocus)
                        {
                            // The spectral flatness ripple window reuses the same AMPVsSubcarr
                            // parameters and help numbers as the frequency response amplitude
                            // window, so both views edit the same Y-scale settings.
                            case SpectralFlatnessWindowTypeEnum.Ripple:
                                theControl.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                                theControl.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                                theControl.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                                theControl.YScaleRefValueButton.HelpContext = 40104;
                                theControl.YScaleDivButton.HelpContext = 40111;
                                theControl.YScaleRefPosButton.HelpContext = 40120;
                                theControl.AutoScalingButton.HelpContext = 40126;
                                break;
                            default:
                                break;
                        }
                    }
                    break;

                default:
                   break;
            }
        }

        /// <summary>
        /// Callback handed to the X-scale soft panel by ProcessSpanKey; it works like
        /// OnAmplitudePressed but binds the X-axis buttons and help contexts for the focused window
        /// of the active view.
        /// </summary>
        private void OnSpanPressed(object sender, EventArgs e)
        {
            XScalePanelInfo theControl = sender as XScalePanelInfo;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:

                    if (theControl != null)
                    {
                        QuadWindowTypeEnum quadFocus = m_QuadView.WindowFocus;
                        switch (quadFocus)
                        {
                            case QuadWindowTypeEnum.MER:
                                // When XScaleType is Subcarrier, the MER window's reference and
                                // per-division buttons are bound to double parameters; otherwise
                                // they are bound to the frequency-typed MERVsFreq parameters.
                                if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
                                {
                                    theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                                    theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                                }
                                else
                                {
                                    // Reference position and auto-scaling below use the
                                    // MERVsSubcarr entries in both branches.
                                    theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                                    theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                                }
                                theControl.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                                theControl.XScaleRefValueButton.HelpContext = 40176;
                                theControl.XScaleDivButton.HelpContext = 40182;
                                theControl.XScaleRefPosButton.HelpContext = 40188;
                                theControl.AutoScalingButton.HelpContext = 40194;
                                break;
                            case QuadWindowTypeEnum.Constellation:
                            case QuadWindowTypeEnum.EVM:
                            case QuadWindowTypeEnum.IQDiagram:
                            default:
                                break;
                        }
                    }

                    break;

                case ViewType.ChanFreqResp:
                    if (theControl != null)
                    {
                        ChannelFreqResponseWindowTypeEnum chanFreqRespFocus = m_FreqResponseView.WindowFocus;
                        switch (chanFreqRespFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.Amplitude:
                                theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                                theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                                theControl.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                                theControl.XScaleRefValueButton.HelpContext = 40177;
                                theControl.XScaleDivButton.HelpContext = 40183;
                                theControl.XScaleRefPosButton.HelpContext = 40189;
                                theControl.AutoScalingButton.HelpContext = 40195;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.Phase:
                                theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                                theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                                theControl.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                                theControl.XScaleRefValueButton.HelpContext = 40178;
                                theControl.XScaleDivButton.HelpContext = 40184;
                                theControl.XScaleRefPosButton.HelpContext = 40190;
                                theControl.AutoScalingButton.HelpContext = 40196;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.GrpDelay:
                                theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                                theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                                theControl.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");

                                theControl.XScaleRefValueButton.HelpContext = 40179;
                                theControl.XScaleDivButton.HelpContext = 40185;
                                theControl.XScaleRefPosButton.HelpContext = 40191;
                                theControl.AutoScalingButton.HelpContext = 40197;
                                break;

                            default:
                                break;
                        }
                    }

                    break;

                case ViewType.ChannelImpulseResp:

                    if (theControl != null)
                    {
                        // The impulse response X axis is set in either time or distance units
                        // depending on XScaleTypeForCirView, but position and auto-scaling always
                        // use the AmpVsTime entries.
                        if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {
                            theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                            theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
                        }
                        else
                        {
                            theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                            theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                        }
                        theControl.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                        theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");

                        theControl.XScaleRefValueButton.HelpContext = 40180;
                        theControl.XScaleDivButton.HelpContext = 40186;
                        theControl.XScaleRefPosButton.HelpContext = 40192;
                        theControl.AutoScalingButton.HelpContext = 40198;
                    }

                    break;

                case ViewType.SpectralFlatness:

                    if (theControl != null)
                    {
                        SpectralFlatnessWindowTypeEnum specFlatFocus = m_SpecFlatView.WindowFocus;
                        switch (specFlatFocus)
                        {
                            // The ripple window shares the frequency response amplitude window's
                            // AmpVsSubcarr X-axis parameters and help numbers.
                            case SpectralFlatnessWindowTypeEnum.Ripple:
                                theControl.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                                theControl.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                                theControl.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                                theControl.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                                theControl.XScaleRefValueButton.HelpContext = 40177;
                                theControl.XScaleDivButton.HelpContext = 40183;
                                theControl.XScaleRefPosButton.HelpContext = 40189;
                                theControl.AutoScalingButton.HelpContext = 40195;
                                break;
                            default:
                                break;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Acts only while ChannelImpulseResp is the selected view type; it then shows the peak
        /// table or the impulse response view to match PeakTableOn, using the same steps as
        /// SwitchView.
        /// </summary>
        private void PeakTableOnOffChanged(object sender, EventArgs e)
        {
            if ((ViewType)m_ViewType.Value != ViewType.ChannelImpulseResp)
                return;
            IBooleanParameter presentBooleanValue = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            if (presentBooleanValue.Value)
            {
                SwitchToViewHandler(m_PeakTableView);
                ActiveView(m_PeakTableView);
            }
            else
                ActiveView(m_ChanImpulseRespView);
        }

        #region SwitchTo Methods
        /// <summary>
        /// Posts SwitchToView through SafeBeginInvoke on this control, so the peak table's setup
        /// runs from that delegate and not inline; the callers then call ActiveView directly.
        /// </summary>
        protected void SwitchToViewHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                SwitchToView(candidateView);
            });
        }

        /// <summary>
        /// Posts SwitchFromViewOff the same way; the base version of that method does nothing.
        /// </summary>
        protected void SwitchFromViewOffHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                SwitchFromViewOff(candidateView);
            });
        }

        /// <summary>
        /// The view's data displays are added first, then the view is given this container through
        /// SetActiveView, so the displays exist before it is activated.
        /// </summary>
        protected virtual void SwitchToView(PeakTableView candidateView)
        {
            // Add all data displays to the view
            candidateView.AddDataDisplay();

            //Set the traces
            candidateView.SetActiveView(this);
        }

        /// <summary>
        /// Empty hook that derived containers can override to act when leaving the candidate view.
        /// </summary>
        protected virtual void SwitchFromViewOff(PeakTableView candidateView) { }

        #endregion

        /// <summary>
        /// Reads the pressed soft key's ButtonData as an index: 1 turns the internal preamp off, 2
        /// turns it on with the Low band, and 3 turns it on with the High band. Any other index
        /// changes nothing.
        /// </summary>
        private void PreampSwitchButton_Click(object sender, EventArgs e)
        {
            SoftKey theKey = (SoftKey)sender;
            int index = (int)theKey.ButtonData;
            IBooleanParameter preampState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            switch (index)
            {
                case 1:
                    preampState.Value = false;
                    break;
                case 2:
                    preampState.Value = true;
                    preampBand.Value = Agilent.SA.Types.PreampBand.Low;
                    break;
                case 3:
                    preampState.Value = true;
                    preampBand.Value = Agilent.SA.Types.PreampBand.High;
                    break;
            }
            // The panel returns to the previous soft panel whichever index was pressed.
            PanelBase.Previous();
        }

		/// <summary>
		/// Posts a copy of the system GraticuleState value into this measurement's Evm Graticule On
		/// parameter; it is only subscribed when the system parameter exists.
		/// </summary>
		private void UpdateGraticuleState(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_GraticuleOn.Value = m_SystemGraticuleOn.Value;
            });
        }

		#endregion

        #region Overridden Methods
        /// <summary>
        /// Refreshes the EQ cell, then draws only the active view and updates cell AB for spectral
        /// flatness, all under the measurement's SyncRoot. It finishes by clearing IsResultsUpdated
        /// and raising TraceRefreshed.
        /// </summary>
        protected override void DrawResults()
        {
            if (m_EQState != null)
            {
                if (m_EQState.Value)
                {
                    m_MeasurementBar.CellA3 = "EQ";
                }
                else
                {
                    m_MeasurementBar.CellA3 = "";
                }
            }
            else
            {
                m_MeasurementBar.CellA3 = string.Empty;
            }

            if (m_ParentMeas != null)
            {
                // The drawing, the reset of IsResultsUpdated and the TraceRefreshed event run
                // while holding SyncRoot, so they form one step with respect to any other code
                // that locks the same object.
                lock (m_ParentMeas.SyncRoot)
                {
                    IBooleanParameter isUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
                    IBooleanParameter limitTest = m_data.SafeGet<IBooleanParameter>("LimitTest");

                    switch ((ViewType)m_ViewType.Value)
                    {
                        // The polar view is redrawn only when IsResultsUpdated is true; other
                        // views below draw every pass, and the quad view is given the flag to
                        // decide for itself.
                        case ViewType.Polar:
                        default:
                            m_MeasurementBar.UseCellAB = false;
                            if (isUpdated.Value)
                            {
                                m_PolarView.DrawResults();
                            }
                            break;

                        case ViewType.IQError:
                            m_MeasurementBar.UseCellAB = false;
                            // QuadView receives the update flag as an argument instead of being
                            // skipped when results are unchanged.
                            m_QuadView.DrawResults(isUpdated.Value);
                            break;

                        case ViewType.ChannelImpulseResp:
                            m_MeasurementBar.UseCellAB = false;
                            // With PeakTableOn the peak table is drawn and its paint handler is
                            // called directly with this container and null arguments; otherwise
                            // the impulse response view is drawn.
                            IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
                            if (isPeakTableOn.Value)
                            {
                                m_PeakTableView.DrawResults();
                                m_PeakTableView.RefreshPaintHandler(this, null);
                            }
                            else
                                m_ChanImpulseRespView.DrawResults();
                            break;

                        case ViewType.ChanFreqResp:
                            m_MeasurementBar.UseCellAB = false;
                            m_FreqResponseView.DrawResults();
                            break;

                        case ViewType.MERvsSymbol:
                            m_MeasurementBar.UseCellAB = false;
                            m_MERvsSlotView.DrawResults();
                            break;

                        // Spectral flatness is the only view type that turns on cell AB; it is
                        // drawn before the cell is enabled.
                        case ViewType.SpectralFlatness:
                            m_SpecFlatView.DrawResults();
                            m_MeasurementBar.UseCellAB = true;
                            // When InvalidLCH is set, AB is blanked instead of showing a verdict;
                            // otherwise LimitTest true shows "PASS" and false shows "FAIL".
                            bool invalidLCH = m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value;
                            if(invalidLCH){
                                m_MeasurementBar.CellAB = "";
                            }else{
                                if (limitTest.Value)
                                {
                                    m_MeasurementBar.CellAB = "PASS";
                                }
                                else
                                {
                                    m_MeasurementBar.CellAB = "FAIL";
                                }
                            }
                            break;

                        case ViewType.NumericResultsSummary:
                            m_MeasurementBar.UseCellAB = false;
                            m_NumericResultView.DrawResults();
                            break;
                    }

                    // Clear IsUpdated Flag
                    isUpdated.Value = false;

                    // tell graph is updated
                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates the Graphs collections of the given containers in order into m_Graphs. An
        /// empty array argument produces an empty graph array.
        /// </summary>
        private void CreateGraphTables(IGraphContainer[] views)
        {
            // Create the m_Graphs array depending on the views that are being passed to it
            ArrayList graphList = new ArrayList();
            for (int i = 0; i < views.Length; i++)
            {
                graphList.AddRange(views[i].Graphs);
            }
            // ArrayList.ToArray with an element type throws InvalidCastException if any collected
            // graph is not a DisplayBase.
            m_Graphs = (DisplayBase[])graphList.ToArray(typeof(DisplayBase));
        }
        #endregion
        #region Soft Key Handlers

        #region Frequency Key

        /// <summary>
        /// Opens the same DVB frequency soft panel that CreateSoftPanels set as the default.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        #endregion

        #region Span Key

        /// <summary>
        /// Opens either the full X-scale panel, wired to OnSpanPressed, or the empty X-scale panel,
        /// depending on the active view and its focused window. Help ID 40174 is passed in both
        /// cases.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            int xscaleHelpID = 40174;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    QuadWindowTypeEnum quadFocus = m_QuadView.WindowFocus;
                    switch (quadFocus)
                    {
                        case QuadWindowTypeEnum.MER:
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new object[] { (EventHandler)OnSpanPressed, xscaleHelpID }));
                            break;
                        case QuadWindowTypeEnum.Constellation:
                        case QuadWindowTypeEnum.EVM:
                        case QuadWindowTypeEnum.IQDiagram:
                            // The constellation, EVM and IQ diagram windows have no X-scale
                            // settings here, so the empty panel is shown.
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), new object[] { xscaleHelpID }));
                            break;
                        default:
                            break;
                    }

                    break;

                case ViewType.ChanFreqResp:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new object[] { (EventHandler)OnSpanPressed, xscaleHelpID }));
                    break;

                case ViewType.ChannelImpulseResp:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new object[] { (EventHandler)OnSpanPressed, xscaleHelpID }));
                    break;

                // For spectral flatness, only the ripple window gets the full panel; a focus value
                // that is neither listed window leaves the current soft panel unchanged.
                case ViewType.SpectralFlatness:
                    switch (m_SpecFlatView.WindowFocus)
                    {
                        case SpectralFlatnessWindowTypeEnum.Ripple:
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new object[] { (EventHandler)OnSpanPressed, xscaleHelpID }));
                            break;
                        case SpectralFlatnessWindowTypeEnum.SymbltableContainer:
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), new object[] { xscaleHelpID }));
                            break;
                        default: break;
                    }

                    break;

                // The polar, MER-vs-slot and numeric summary views fall here and get the empty
                // X-scale panel.
                default:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), new object[] { xscaleHelpID }));
                    break;
            }
        }

        #endregion

        #region Amplitude Key

        /// <summary>
        /// Works out a second help value from the active view and focused window, then opens the
        /// full Y-scale panel wired to OnAmplitudePressed or the empty one. When the peak table is
        /// showing, the full panel is forced at the end.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            int yscaleHelpID = 40101;
            int yscaleHelpID2 = 0;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    QuadWindowTypeEnum quadFocus = m_QuadView.WindowFocus;
                    switch (quadFocus)
                    {
                        case QuadWindowTypeEnum.MER:
                            yscaleHelpID2 = 1;
                            break;
                        case QuadWindowTypeEnum.Constellation:
                        case QuadWindowTypeEnum.EVM:
                        case QuadWindowTypeEnum.IQDiagram:
                        default:
                            break;
                    }
                    break;

                case ViewType.ChanFreqResp:
                    switch (m_FreqResponseView.WindowFocus)
                    {
                        case ChannelFreqResponseWindowTypeEnum.Amplitude:
                            yscaleHelpID2 = 3;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.Phase:
                            yscaleHelpID2 = 4;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GrpDelay:
                            yscaleHelpID2 = 5;
                            break;
                        default:
                            break;
                    }
                    break;

                case ViewType.SpectralFlatness:
                    SpectralFlatnessWindowTypeEnum specFlatFocus = m_SpecFlatView.WindowFocus;
                    switch (specFlatFocus)
                    {
                        case SpectralFlatnessWindowTypeEnum.Ripple:
                            yscaleHelpID2 = 6;
                            break;
                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }

            // The argument array carries the callback, the base help ID and the per-window value;
            // for example, the channel frequency response view with the Phase window focused gives
            // { OnAmplitudePressed, 40101, 4 }.
            object[] sArg = new object[] { (EventHandler)OnAmplitudePressed, yscaleHelpID, yscaleHelpID2 };

            // The panel choice is made in a second switch: in the IQ error view only the EVM
            // window gets the empty panel, even though OnAmplitudePressed binds parameters only
            // for MER.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    QuadWindowTypeEnum quadFocus = m_QuadView.WindowFocus;
                    switch (quadFocus)
                    {
                        case QuadWindowTypeEnum.MER:
                        case QuadWindowTypeEnum.IQDiagram:
                        case QuadWindowTypeEnum.Constellation:
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), sArg));
                            break;
                        case QuadWindowTypeEnum.EVM:
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty), new object[] { yscaleHelpID }));
                            break;
                        default: break;
                    }

                    break;

                case ViewType.Polar:
                case ViewType.ChanFreqResp:
                case ViewType.ChannelImpulseResp:
                case ViewType.SpectralFlatness:
                case ViewType.MERvsSymbol:
                case ViewType.NumericResultsSummary:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), sArg));
                    break;

                default:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty), new object[] { yscaleHelpID }));
                    break;
            }

            // This runs after the switch, so while the peak table is the current view the full
            // Y-scale panel replaces whatever was chosen, using the same arguments.
            if(CurrentView == m_PeakTableView)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), sArg));
            }
        }

        #endregion

        #region BW key
        /// <summary>
        /// The base handling runs first, then a blank panel titled with the bandwidth resource and
        /// help ID 40131 is shown.
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();

            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.BandWidth, 40131 }));
        }

        #endregion

        #region View key

        /// <summary>
        /// The view/display panel receives this container and the quad view, so it can act on both.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EVMViewDisplayPanelInfo), new object[] { this, m_QuadView }));
        }

        #endregion

        #region Trace key

        /// <summary>
        /// The base trace handling runs first, then a blank trace/detector panel with help ID 40199
        /// is shown.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.TraceDetector, 40199 }));
        }

        #endregion

        #region Marker key

        /// <summary>
        /// The Marker and Peak Search keys are passed to the marker UI handler created at the end
        /// of the constructor.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            m_markerUIHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerUIHandler.PeakSearchHKeyPressed();
        }

        /// <summary>
        /// The Next Marker and Marker Function keys only show blank panels titled from the soft
        /// panel resources, each with its own help ID.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MarkerTo, 40143 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MarkerFunction, 40142 }));
        }
        #endregion
        #region Trigger key

        /// <summary>
        /// The trigger panel gets the data dictionary and a true flag as activation arguments.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { m_data, true }));
        }
        #endregion
        #region Sweep key

        /// <summary>
        /// The sweep panel receives the dictionary and the m_isPausing key name, so it works on the
        /// same pause parameter that InitializeDataObjects fetched, plus two numeric arguments.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new object[] { _dataDictionary, "m_isPausing", 3273, 3290 }));
        }

        #endregion

        #region Next WIndow key

        /// <summary>
        /// After the base key handling, the focused window of the active view is stored in its
        /// WindowFocus parameter. If a Y-scale or X-scale panel is open, that key handler is re-run
        /// so the panel rebinds to the newly focused window.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();

            // Only the IQ error, frequency response and spectral flatness views have multiple
            // windows; other view types store nothing.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value = m_QuadView.WindowFocus;
                    break;
                case ViewType.ChanFreqResp:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_FR").Value = m_FreqResponseView.WindowFocus;
                    break;
                case ViewType.SpectralFlatness:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_SF").Value = m_SpecFlatView.WindowFocus;
                    break;
                default:
                    break;
            }

            // The full and empty variants of each scale panel are both checked, because the newly
            // focused window may need the other variant.
            CommonSoftPanel panel = PanelBase.CurrentContext as CommonSoftPanel;
            if (panel != null && panel.CurrentSoftPanelInfo != null)
            {
                if (panel.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo)) || panel.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo_empty)))
                {
                    ProcessAmplitudeKey();
                }
            }

            if (panel != null && panel.CurrentSoftPanelInfo != null)
            {
                if (panel.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo)) || panel.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo_empty)))
                {
                    ProcessSpanKey();
                }
            }
        }

        #endregion
        #region Measurement Setup key

        /// <summary>
        /// The measurement setup panel receives the parent measurement as its only activation
        /// argument.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EVMMeasSetupPanelInfo), new object[] { this.m_ParentMeas }));
        }

        #endregion

        #endregion
        #region Property
        /// <summary>
        /// The DispViewType parameter that SwitchView, DrawResults and the key handlers read to
        /// find the active view type.
        /// </summary>
        public IEnumParameter ViewTypeValue { get { return m_ViewType; } }

        /// <summary>
        /// The view properties return the instances created once in CreateViews; they are null if
        /// CreateViews has not run, as with the parameterless constructor.
        /// </summary>
        public PolarView IqPolarView { get { return m_PolarView; } }
        public QuadView IQErrorQuadView { get { return m_QuadView; } }
        public ChannelImpulseRespView ChannelImpulseRespView { get { return m_ChanImpulseRespView; } }
        public ChannelFreqResponseView ChannelFreqResponseView { get { return m_FreqResponseView; } }
        public SpectralFlatnessView SpecFlatView { get { return m_SpecFlatView; } }
        public NumericResultView NumericResultView { get { return m_NumericResultView; } }
        public MERvsSlotView MERvsSlotView { get { return m_MERvsSlotView; } }
        public PeakTableView PeakTableView { get { return m_PeakTableView; } }

        #endregion
    }
}
