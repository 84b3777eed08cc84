/*
 * Builds and drives the adjacent channel power view for an AcprMeasurement. The view holds a
 * measurement bar chosen by measurement mode, a spectrum graph with twelve markers, a result table
 * and an optional gate graph, arranged in a splitter layout. The constructor runs in a fixed order
 * (bar, soft panels and help IDs, displays, layout, marker hookup, then event subscriptions)
 * because later steps read fields that earlier ones set, such as the gate-view parameter. Each
 * DrawResults pass locks the measurement's display sync root, pushes carrier, offset and gate data
 * into the controls, sets the PASS/FAIL cell and clears the data-ready flags. It then raises
 * TraceRefreshed, whose handler re-syncs the graph markers from the measurement's marker data
 * handler. Front-panel key overrides open the soft panels for this measurement, and
 * parameter-change handlers post their work to the UI thread with SafeBeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Application.ResourceCatalog.files.Application_CDMA.Acpr;
using Agilent.SA.Application.ResourceCatalog.files.Application_CDMA2K.Comp;
using Agilent.SA.CalsLibrariesInterface;
using Keysight.SA.Data;
using Agilent.SA.Graph.Measurement;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Spectrum;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.DataHandling.LTE;
using Agilent.SA.IO;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.QueryParameters.TerminationInfos;
using Agilent.SA.MAC;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Utils.CommandLine;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.Acpr
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
// AcprViewContainer
    [DesignerCategory("")]
    public class AcprViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Designer container; Dispose disposes it only when disposing is true, but sets it to null
        /// either way.
        /// </summary>
        protected System.ComponentModel.Container components;
        /// <summary>
        /// Set as the last step of Dispose; later Dispose calls return at once, and
        /// OnVisibleChanged skips the graph once it is true.
        /// </summary>
        protected bool m_isDisposed;
        /// <summary>
        /// Typed view of the constructor's measurement; the constructor dereferences it straight
        /// away, so the measurement passed in must be an AcprMeasurement.
        /// </summary>
        protected AcprMeasurement m_acprMeasurement;
        /// <summary>
        /// Dictionary taken from the measurement's IDataContainer; most parameter lookups in this
        /// class go through it rather than through the base DataDictionary.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// Number of graph markers handled by marker setup and by every UpdateMarkers pass; loop
        /// index i stands for marker number i + 1.
        /// </summary>
        protected static readonly int MARKER_NUM = 12;

        protected AcprGraphResult m_acprGraphResult;
        protected AcprResultControl m_acprResultControl;
        protected CommonGateResultControl m_gateResultControl;
        protected CommonMeasBar m_measBar;

        /// <summary>
        /// Gate-view switch, assigned by AddAcprControls during layout; SetSize skips all sizing
        /// while it is still null, and SubscribeEvents connects to it, so layout must come first.
        /// </summary>
        private IBooleanParameter m_gateView;
        /// <summary>
        /// One converter shared by UpdateYAxisUnit: each value is written into it and its formatted
        /// text read back before the next value is written.
        /// </summary>
        private IAmplitudeUnitConverter m_parameterForUnitConversion;

        internal SweepControlPanel m_sweepControlPanel;
        internal SweepSetupPanel m_sweepSetupPanel;
        /// <summary>
        /// Formats carrier and offset results into display strings for UpdateResults and its
        /// helpers.
        /// </summary>
        private AcpResultFormatter _acpPresentationLogic;

        /// <summary>
        /// Event for when the trace is refreshed
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Initialize must follow InitializeComponent, which builds the measurement bar.
        /// SubscribeEvents must follow Initialize, because UpdateLayout there assigns m_gateView,
        /// which SubscribeEvents then connects to.
        /// </summary>
        public AcprViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_acprMeasurement = theMeas as AcprMeasurement;
            m_data = ((IDataContainer)m_acprMeasurement).DataDictionary;

            // Built before any control exists; the AcprMeasurement property here returns the field
            // assigned just above.
            _acpPresentationLogic = new AcpResultFormatter(DataDictionary, AcprMeasurement.AcpResults);

            // Required for Windows Form Designer support
            InitializeComponent();
            Initialize();
            SubscribeEvents();
            // Applies the current noise-correction state to the measurement bar cells once, since
            // the change handlers only react to later changes.
            OnNoiseCorrectionStateChanged(this, null);
            this.IsDynamic = true;
        }

        #region Control.Dispose override
        /// <summary>
        /// Releases all used resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose returns at once, so the child controls and handlers are never
            // released twice.
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Handlers are detached from the graph and from this view before the graph result
                // itself is disposed below.
                DisconnectMarkers();
                this.DisposePanels();
                if (m_measBar != null)
                {
                    // Clears the active function's target before the bar that holds it is
                    // disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
                if ( m_acprGraphResult != null )
                {
                    m_acprGraphResult.Dispose();
                    this.m_acprGraphResult = null;
                }
                if ( m_acprResultControl != null )
                {
                    m_acprResultControl.Dispose();
                    this.m_acprResultControl = null;
                }
                if (m_gateResultControl != null)
                {
                    m_gateResultControl.Dispose();
                    this.m_gateResultControl = null;
                }
            }

            components = null;

            base.Dispose(disposing);
            this.m_isDisposed = true;
        }
        #endregion

        /// <summary>
        /// Creates the measurement bar, adds it to Controls, hands it to the base class and wires
        /// its value-changed and gate-state events. Both noise-correction parameters are connected
        /// to OnNoiseCorrectionStateChanged, and NoiseCorrections is connected only when it exists
        /// as an IOnOffParameter. At this point only the bar exists; the panels and displays are
        /// built later in Initialize.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            CreateMeasurementBar();

            this.SuspendLayout();

            this.Controls.Add(this.m_measBar);
            this.Name = "AcprViewContainer";
            this.Size = new Size(840, 608);
            this.ResumeLayout(false);

            //InitializeComponent doesn't know about measurement or m_data.  
            this.MeasurementBar = m_measBar; //tell base class which Meas bar is active.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.AddGateState(EventConnectionManager);

            IOnOffParameter noiseCorrections = DataDictionary["NoiseCorrections"] as IOnOffParameter;

            if (noiseCorrections != null)
            {
                EventConnectionManager.Remove(noiseCorrections);
                EventConnectionManager.Add(noiseCorrections, new EventHandler(OnNoiseCorrectionStateChanged));
            }

            EventConnectionManager.Add(DataDictionary.SafeGet<IBooleanParameter>("AcpNoiseCorrection"), new EventHandler(OnNoiseCorrectionStateChanged));

            this.UpdateAssociations();//update collections linkage .must be after all contorls created
        }

        /// <summary>
        /// Create the MeasBar. Wimax, CDMA2k, or LTE will be created.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            // Chooses the bar type by mode. LTE, the WiMAX uplink and WCDMA cases, and default all
            // share the same five-flag CommonMeasBar. The IeeeOfdm, Custom, CBRSDownlink, Gsm and
            // TdScdma cases assign nothing here, leaving m_measBar as it was.
            switch (m_acprMeasurement.MeasurementMode)
            {
                case MeasMode.LTE:
                    m_measBar = new CommonMeasBar(Measurement, true, false, false, true, true);
                    break;

                case MeasMode.InbandEmissions:
                    m_measBar = new CommonMeasBar(Measurement, false, true, true);
                    break;

                case MeasMode.iDEN:
                    // iDEN gets an MsrMeasBar, stored in the same CommonMeasBar field as the other
                    // bar types.
                    m_measBar = new MsrMeasBar(Measurement);
                    break;

                case MeasMode.Wimax:
                    m_measBar = new WimaxMeasBar(Measurement, false, true, true);
                    break;

                case MeasMode.WiMaxUpLink:
                case MeasMode.WCDMA:
                case MeasMode.WCMDAEn:
                    m_measBar = new CommonMeasBar(Measurement, true, false, false, true, true);
                    break;
            
                case MeasMode.CDMA1xEVDO:
                    m_measBar = new Agilent.SA.Measurements.Cdma1xEVDOMeasBar(Measurement, false, true, true);
                    break;

                case MeasMode.Cdma:
                    m_measBar = new Agilent.SA.Measurements.Cdma2kMeasBar(Measurement, true, true, true);
                    break;

                case MeasMode.IeeeOfdm:
                case MeasMode.Custom:
                case MeasMode.CBRSDownlink:
                case MeasMode.Gsm:
                case MeasMode.TdScdma:
                    break;

                case MeasMode.TDLBD:
                    m_measBar = new Agilent.SA.Measurements.TddLteAdvMeasBar(Measurement, true, false);
                    break;

                case MeasMode.FDLBD:
                    m_measBar = new Agilent.SA.Measurements.LteAdvMeasBar(Measurement, true, false);
                    break;

                default:
                    m_measBar = new CommonMeasBar(Measurement, true, false, false, true, true);
                    break;
            }
        }

        /// <summary>
        /// Order matters here. Help IDs need both soft panels, layout needs all three displays, and
        /// marker setup needs the graph result created by SetupDisplays. The termination provider
        /// gives the dBm/Hz and dBm/MHz unit strings their own special double cases before it is
        /// handed to the view.
        /// </summary>
        protected virtual void Initialize()
        {
            CreateSoftPanels();
            SetHelpID();
            SetupDisplays();
            UpdateLayout();
            SetupMarkerRelated();

            SOAppsTerminationProvider termProvider = new SOAppsTerminationProvider(m_data);
            termProvider.SpecialDoubleCases["dBm/Hz"] = new SOAppsTerminationProvider.TerminationSet(new string[] { "dBm/Hz"},
                                                                      new string[] { "" }, string.Empty);

            termProvider.SpecialDoubleCases["dBm/MHz"] = new SOAppsTerminationProvider.TerminationSet(new string[] { "dBm/MHz" },
                                                                      new string[] { "" }, string.Empty);
            TerminationProvider = termProvider;

            // The Y-axis unit amplitude parameter is looked up only if present; the converter
            // built from it is the one UpdateYAxisUnit writes carrier powers into.
            IAmplitudeParameter unitConversionForYAxisUnitParameter = m_data.SafeGetIfExists<IAmplitudeParameter>("UnitConversionForYAxisUnit"); // Actually this is amplitude;
            ParameterForUnitConversion = new AmplitudeUnitConverter(unitConversionForYAxisUnitParameter);

            // The default soft panel is the frequency panel. Its second flag is true for every
            // mode except Wimax and its third only for LTE, the same arguments ProcessFrequencyKey
            // builds.
            object[] paramArray = new object[] { Measurement, m_acprMeasurement.MeasurementMode != MeasMode.Wimax, m_acprMeasurement.MeasurementMode == MeasMode.LTE };
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), paramArray);
        }


        /// <summary>
        /// The setup panel is built first so that the control panel's Sweep Setup key can open it
        /// through OnSweepSetup_Button; DisposePanels later removes that handler.
        /// </summary>
        protected virtual void CreateSoftPanels()
        {
            // Sweep setup panel
            m_sweepSetupPanel = new SweepSetupPanel(m_data, m_acprMeasurement);

            // Sweep control panel
            m_sweepControlPanel = new SweepControlPanel(m_data, m_acprMeasurement, null);
            m_sweepControlPanel.SweepSetupKey.Click += new EventHandler(OnSweepSetup_Button);
            SetSoftPanelAutoControl(true);
        }

        protected void DisposePanels()
        {
            if (m_sweepControlPanel != null)
            {
                // A new delegate for the same instance method compares equal to the one added in
                // CreateSoftPanels, so this detaches the original handler.
                m_sweepControlPanel.SweepSetupKey.Click -= new EventHandler(OnSweepSetup_Button);
                m_sweepControlPanel.Dispose();
                m_sweepControlPanel = null;
            }
            if (m_sweepSetupPanel != null)
            {
                m_sweepSetupPanel.Dispose();
                m_sweepSetupPanel = null;
            }
        }

        /// <summary>
        /// Dereferences both sweep panels, so it must run after CreateSoftPanels; BranchContext
        /// ties the Sweep Setup key to the panel that key opens.
        /// </summary>
        private void SetHelpID()
        {
            // Sweep

            // SweepControlPanel
            m_sweepControlPanel.HelpContext = 7091;
            m_sweepControlPanel.SweepTimeKey.HelpContext = 7047;
            m_sweepControlPanel.SweepSetupKey.HelpContext = 7092;
            m_sweepControlPanel.SweepSetupKey.BranchContext = m_sweepSetupPanel;
            m_sweepControlPanel.PauseKey.HelpContext = 7093;
            m_sweepControlPanel.GateKey.HelpContext = 3292;
            m_sweepControlPanel.PointsKey.HelpContext = 7057;

            // SweepSetupPanel
            m_sweepSetupPanel.HelpContext = 7092;
            m_sweepSetupPanel.AutoSweepTimeRulesKey.HelpContext = 7048;
        }

        /// <summary>
        /// Creates the gate result, then the graph, then the table; UpdateLayout and
        /// SetupMarkerRelated both read these controls, so this must run before them.
        /// </summary>
        protected virtual void SetupDisplays()
        {
            SetupCommonDisplays();
            CreateAcprGraphResult();
            CreateAcprResultTable();
        }

        protected virtual void CreateAcprResultTable()
        {
            m_acprResultControl = new AcprResultControl(m_data, m_acprMeasurement);
            //For Data Set identification
            m_acprResultControl.Name = m_acprResultControl.ResultName = "m_acprResultControl";
        }

        /// <summary>
        /// Switches the view to splitter layouts before any layout is added, then creates the gate
        /// graph control with a 0 to 1000 X range and a -100 to 0 Y range.
        /// </summary>
        protected void SetupCommonDisplays()
        {
            // For the split layout control for singleview layout (m_layoutControl)
            UseSplitterLayout();

            // Create multi gate window which includes 3 displays
            m_gateResultControl = new CommonGateResultControl(m_data);
            //For Data Set identification
            m_gateResultControl.Name = m_gateResultControl.ResultName = "m_gateResultControl";
            m_gateResultControl.m_gateGraph.SetUpXRange(0.0, 1000.0);
            m_gateResultControl.m_gateGraph.SetUpYRange(-100.0, 0.0);
        }

        protected virtual void CreateAcprGraphResult()
        {
            m_acprGraphResult = new AcprGraphResult(m_data, m_acprMeasurement);
            //For Data Set identification
            m_acprGraphResult.Name = m_acprGraphResult.ResultName = "m_acprGraphResult";
            // The bar display follows the measurement's BarGraph value, read once here; Y center,
            // reference offset and frequency-offset annotations are hidden.
            m_acprGraphResult.m_acprGraph.Bars.Visible = m_acprMeasurement.BarGraph.Value;
            m_acprGraphResult.m_acprGraph.SetUpYRange(-100.0, 0.0);
            m_acprGraphResult.m_acprGraph.SetUpXRange(0.0, 1000.0);
            m_acprGraphResult.m_acprGraph.YCenter.Visible = false;
            m_acprGraphResult.m_acprGraph.RefOffset.Visible = false;
            m_acprGraphResult.m_acprGraph.Annotation.XAxis.FreqOffset.Visible = false;
        }

        /// <summary>
        /// Called from Initialize and again, on the UI thread, whenever GateView changes; sizes are
        /// reapplied after each layout switch.
        /// </summary>
        protected virtual void UpdateLayout()
        {
            AddAcprControls("AcpGateLayout", "AcpNoGateLayout", m_acprResultControl);
            SetSize();
        }

        /// <summary>
        /// Activates the named layout that matches the current gate-view state. Each layout is
        /// built only when FindLayout does not find its name, so later gate toggles just switch
        /// between the two stored layouts. The list order sets the order of the controls in the
        /// layout, with the gate graph first when gating is shown.
        /// </summary>
        public void AddAcprControls( string gateLayout, string noGateLayout, Control acprResultControl )
        {
            List<Control> controlList = new List<Control>();

            // Re-read on every call, so the field always holds the dictionary's current GateView
            // parameter.
            GateView = m_data.SafeGet<IBooleanParameter>("GateView");

            if (m_gateView.Value)
            {
                if ( !FindLayout( gateLayout ) )
                {
                    controlList.Add(m_gateResultControl);
                    controlList.Add(m_acprGraphResult);
                    controlList.Add( acprResultControl );
                    AddLayout(gateLayout, LayoutType.VerticalGroupSplitter, controlList);
                }
                // The gated three-pane layout is activated through Splitter1; the ungated two-pane
                // layout below needs no splitter index.
                ActiveLayout(gateLayout, (int)SplitterIndex.Splitter1);
            }
            else
            {
                if ( !FindLayout( noGateLayout ) )
                {
                    controlList.Add(m_acprGraphResult);
                    controlList.Add( acprResultControl );
                    AddLayout(noGateLayout, LayoutType.VerticalGroupBalanced, controlList);
                }
                ActiveLayout(noGateLayout);
            }
        }

        /// <summary>
        /// Does nothing until AddAcprControls has assigned m_gateView. With gate view on and a
        /// height of 600, the gate pane gets 240, the graph (600-240)*0.55 = 198 and the table
        /// 600-240-198 = 162. With gate view off, the graph gets 372 (62%) and the table 228. The
        /// table always takes the remainder, so int truncation never leaves the panes short of the
        /// full height.
        /// </summary>
        protected override void SetSize()
        {
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;

            if ( m_gateView != null )
            {
                if ( m_gateView.Value )
                {
                    // Set the height of the result control - 40% for gate result controls
                    int gateResultHeight = (int)(height * 0.4);

                    // Set the height of the graph control - 55% result control
                    int acprGraphHeight = (int)((height - gateResultHeight) * 0.55);

                    if ( m_gateResultControl != null )
                    {
                        m_gateResultControl.DesiredSize = new Size(width, gateResultHeight);
                    }

                    if ( m_acprGraphResult != null )
                    {
                        m_acprGraphResult.DesiredSize = new Size(width, acprGraphHeight);
                    }

                    if ( m_acprResultControl != null )
                    {
                        m_acprResultControl.DesiredSize = new Size(width, height - gateResultHeight - acprGraphHeight);
                    }
                }
                else
                {
                    // Set the height of the graph control - 62% gate view not on
                    int acpGraphHeight = (int)(height * 0.62);

                    if ( m_acprGraphResult != null )
                    {
                        m_acprGraphResult.DesiredSize = new Size(width, acpGraphHeight);
                    }

                    if ( m_acprResultControl != null )
                    {
                        m_acprResultControl.DesiredSize = new Size(width, height - acpGraphHeight);
                    }
                }
                SizeLayout();
            }
        }

        /// <summary>
        /// set markers up for graphic text 
        /// </summary>
        private void SetupMarkerRelated()
        {
            // Readies the graph's markers and routes TraceRefreshed to marker updates;
            // DisconnectMarkers undoes both connections.
            AcprGraph graph = m_acprGraphResult.m_acprGraph;
            this.SetupMarkerToGraph(graph);
            this.HookViewTraceRefreshEvent();
        }

        /// <summary>
        /// Hook up to the refresh marker event
        /// </summary>
        protected virtual void HookViewTraceRefreshEvent()
        {
            // UpdateResults raises TraceRefreshed at the end of every draw, so this makes each
            // draw resync the graph markers.
            this.TraceRefreshed += new EventHandler(Graph_TraceRefreshed);
        }

        /// <summary>
        /// Setup the graphs
        /// </summary>
        /// <param name="acprGraph">The SpectrumGraph to add markers to</param>
        private void SetupMarkerToGraph(DisplayBase acprGraph)
        {
            //set readout format
            MarkerResults results = acprGraph.MarkerReadOut;
            // Both readout lines show externally supplied strings, which UpdateMarkers fills from
            // the MarkerXValue and MarkerYValue parameters.
            results.FirstLineText.UseExternalFormat = true ;
            results.SecondLineText.UseExternalFormat = true ;

            // Default reference chain: markers 1 to 11 (i 0 to 10) reference the next marker via
            // RefNumber i + 2, and marker 12 wraps round to 1. UpdateMarkers replaces the
            // reference of any marker in Delta mode with the handler's value.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                DynamicMarker marker = acprGraph.Markers[i];
                // Every marker starts on the first trace; UpdateMarkers later moves each active
                // marker to the trace selected by MarkerTraceEnum.
                marker.TraceData = acprGraph.Traces[0];

                if (i != (MARKER_NUM - 1))
                    marker.RefNumber = i + 2;
                else
                    marker.RefNumber = 1;
            }

            // Lets a marker moved on the graph write its X index back to the measurement, through
            // Graph_SelectMarkerXChanged.
            acprGraph.SelectMarkerXChanged += new EventHandler(Graph_SelectMarkerXChanged);
        }

        private void DisconnectMarkers()
        {
            // Guards against an already released graph result or graph, since Dispose calls this
            // and DisposePanels before disposing the graph result.
            if (this.GraphResultWindow != null && this.GraphResultWindow.m_acprGraph != null)
            {
                this.GraphResultWindow.m_acprGraph.SelectMarkerXChanged -= new EventHandler(Graph_SelectMarkerXChanged);
            }
            this.TraceRefreshed -= new EventHandler(Graph_TraceRefreshed);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Dispose nulls the graph result, so once disposed the trace release below is skipped.
            if (m_isDisposed) return;
            // Trace resources are released every time the view becomes hidden.
            if (!Visible)
                GraphResultWindow.m_acprGraph.Traces.ReleaseResources();
        }

        protected override void ProcessFrequencyKey()
        {
            // Same argument array as the default panel built in Initialize: the measurement, a
            // not-Wimax flag and an is-LTE flag.
            object[] paramArray = new object[] { Measurement, m_acprMeasurement.MeasurementMode != MeasMode.Wimax, m_acprMeasurement.MeasurementMode == MeasMode.LTE };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), paramArray));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AcprSpanPanelInfo), this)); // Goto panel which contains Swept Span, YScale, Windows
        }

        protected override void ProcessAmplitudeKey()
        {
                // Y Scale panel contains an option for TOI
            object[] paramArray = { this, m_acprMeasurement.MeasurementMode };
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AcprAmpYScalePanelInfo), paramArray));
        }

        protected override void ProcessViewDisplayKey()
        {
            // Clear the marker 1 function
            ActiveFunction.SelectedObject = null;
            object[] paramArray = new object[] { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AcprViewDisplayPanelInfo), paramArray));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo)));
        }

        protected override void ProcessInputOutputKey()
        {
            // LTE and other modes differ only in the fourth and fifth key-state arguments: LTE
            // passes Disabled_App and Enabled_App where other modes pass null and Disabled_App.
            if (m_acprMeasurement.MeasurementMode == MeasMode.LTE)
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[]{this, this.AmplitudeCorrectionKeyState, null, KeyState.Disabled_App, KeyState.Enabled_App, KeyState.Disabled_App, KeyState.Hidden}));
            else
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[]{this, this.AmplitudeCorrectionKeyState, null, null, KeyState.Disabled_App, KeyState.Disabled_App, KeyState.Hidden}));
        }

        protected override void ProcessSourceKey()
        {
            if (m_acprMeasurement.MeasurementMode == MeasMode.LTE)
            {
                // Any one of the swept-TG, stepped-TG or ESC licences opens the source panel; with
                // none of them, only an advisory message is posted and the panel context is left
                // unchanged.
                if ((EscUtils.SweptTgLicensed) || ( EscUtils.SteppedTgLicensed) || (EscUtils.EscLicensed))
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscSourcePanelInfo), this, KeyState.Hidden));
                else
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(CommonResources.ShutInlicNotInstalled);
                }

            }
            else
            {
                // Modes other than LTE keep the base class source-key behaviour.
                base.ProcessSourceKey();
            }
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BandwidthPanelInfo), new object[] { m_acprMeasurement.MeasurementMode }));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { m_acprMeasurement }));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true }));
        }

        protected override void ProcessSweepKey()
        {
            // Reuses the single sweep control panel built in CreateSoftPanels instead of creating
            // a panel on each key press.
            PanelBase.SetContext(m_sweepControlPanel);
        }

        protected override void ProcessMarkerKey()
        {
            int[] menuHelpRange = { 7095, 7058, 7058, 7058, 7063, 7064 };
            int[] markerHelpRange = { 7096 };
            int[] markerXHelp = { 7102, 7102, 7102, 7102, 7102, 7102, 7102, 7102, 7102, 7102, 7102, 7102, 7102 };
            int[] markerYHelp = { 7062, 7062, 7062, 7062, 7062, 7062, 7062, 7062, 7062, 7062, 7062, 7062, 7062 };

            Type traceControlType = typeof(MarkerTracePanelInfo) ;
            object[] paramArray = { menuHelpRange, markerHelpRange, markerXHelp, markerYHelp, traceControlType};
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AcprMarkerPanelInfo), paramArray));

            // Runs only for the Peak and Rsssa methods. The active function is pointed at the
            // selected marker's X value, and only a Bandpower marker type is set back to Normal;
            // Delta and other types are left as they are. SelectedMarker is 1-based, so marker 3
            // is array element 2.
            if (this.m_acprMeasurement.MeasurementMethod.Value.Equals(AclrEnum.MeasurementMethod.Peak) || this.m_acprMeasurement.MeasurementMethod.Value.Equals(AclrEnum.MeasurementMethod.Rsssa))
            {
                // Force the selected marker type to be normal - in case it came into the marker key in delta mode
                ActiveFunction.SelectedObject = m_acprMeasurement.MarkerXValueArray[m_acprMeasurement.SelectedMarker.Value - 1];
                if ((MarkerDepInfos.MarkerType)m_acprMeasurement.MarkerTypeArray[m_acprMeasurement.SelectedMarker.Value - 1].Value == MarkerDepInfos.MarkerType.Bandpower)
                {
                    m_acprMeasurement.MarkerTypeArray[m_acprMeasurement.SelectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Normal;
                }
            }
        }

        protected override void ProcessPeakSearchKey()
        {
            int menuHelpIndex = 7066;
            int peakSearchHelpIndex = 7067;
            int nextHelpIndex = 7070;
            int pkToPkHelpIndex = 7069;
            int peakSearchTypeHelpIndex = 7098;
            int offsetPeakHelpIndex = 7072;
            int exclusionHelpIndex = 7073;

            // The handlers passed in route the panel's search keys to the marker data handler for
            // the selected marker; one handler slot is passed null.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), new object[] { menuHelpIndex, peakSearchHelpIndex, nextHelpIndex, pkToPkHelpIndex, peakSearchTypeHelpIndex,
                                                                0 /*hide the tracking menu key*/, offsetPeakHelpIndex,  exclusionHelpIndex,
                                                                 new EventHandler(OnNextLower_Button),
                                                                 new EventHandler(OnNextRight_Button),
                                                                 new EventHandler(OnNextLeft_Button),
                                                                 new EventHandler(OnMarkerDelta_Button),
                                                                 null,
                                                                 new EventHandler(OnPkToPkSearch_Button),
                                                                 new EventHandler(OnMinSearch_Button),
                                                                 true }));

            // Opening the peak-search panel also runs a peak search on the selected marker
            // straight away.
            this.m_acprMeasurement.MarkerDataHandler.MarkerMax(this.m_acprMeasurement.MarkerDataHandler.GetSelectedMarker());
        }

        protected override void ProcessNextMarkerKey()
        {
            // Marker To, like Marker Function below, shows only a blank panel in this view,
            // carrying a title and a help ID.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MarkerTo, 7100 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MarkerFunction, 7101 }));
        }

        private void OnSweepSetup_Button(object sender, EventArgs e)
        {
            PanelBase.SetContext(m_sweepSetupPanel);
        }

        private void OnNextLower_Button(object sender, EventArgs e)
        {
            // Like the other search handlers below, moves the selected marker through the data
            // handler; the graph picks up the new position in the next UpdateMarkers pass.
            m_acprMeasurement.MarkerDataHandler.MarkerNextLower(m_acprMeasurement.MarkerDataHandler.GetSelectedMarker());
        }

        private void OnNextLeft_Button(object sender, EventArgs e)
        {
            m_acprMeasurement.MarkerDataHandler.MarkerNextLeft(m_acprMeasurement.MarkerDataHandler.GetSelectedMarker());
        }

        private void OnNextRight_Button(object sender, EventArgs e)
        {
            m_acprMeasurement.MarkerDataHandler.MarkerNextRight(m_acprMeasurement.MarkerDataHandler.GetSelectedMarker());
        }

        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            // Switches the selected marker (1-based) to Delta; its reference marker is read from
            // the data handler when UpdateMarkers next runs.
            m_acprMeasurement.MarkerTypeArray[m_acprMeasurement.SelectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }

        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            m_acprMeasurement.MarkerDataHandler.MarkerPkToPk(m_acprMeasurement.MarkerDataHandler.GetSelectedMarker());
        }

        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            m_acprMeasurement.MarkerDataHandler.MarkerMin(m_acprMeasurement.MarkerDataHandler.GetSelectedMarker());
        }

        /// <summary>
        /// Called from parameter events on any thread, and once from the constructor with null
        /// arguments, so the cell update is always posted to the UI thread.
        /// </summary>
        private void OnNoiseCorrectionStateChanged(object sender, EventArgs e)
        {
            // 639635: AcpGraphResult.OnNoiseCorrectionStateChanged is called if the NoiseCorrection control is clicked,
            // if it is the active control has changed to AcpGraphResult.
            // This will fire a cross-thread exception.
            MethodInvoker call = delegate()
            {
                IBooleanParameter noiseCorrection = this.DataDictionary.SafeGet<IBooleanParameter>("AcpNoiseCorrection");
                // With AcpNoiseCorrection on, cell B2 shows NCORR and A2 is cleared. With it off,
                // B2 is cleared and A2 is set from NoiseCorrections: the Nfe text when that is
                // Off, empty otherwise, and left untouched when that parameter is missing.
                if (noiseCorrection.Value)
                {
                    m_measBar.CellB2 = "NCORR";
                    m_measBar.CellA2 = string.Empty;
                }
                else
                {
                    m_measBar.CellB2 = "";
                    IOnOffParameter testNoiseCorrection = this.DataDictionary["NoiseCorrections"] as IOnOffParameter;
                    if (testNoiseCorrection != null)
                    {
                        m_measBar.CellA2 = (testNoiseCorrection.Value == OnOffValue.Off) ? Agilent.SA.Measurements.NameStringMeasBar.Nfe : string.Empty;
                    }
                }
            };

            this.SafeBeginInvoke(call);
        }

        /// <summary>
        /// Retargets an open marker X edit to the newly selected marker. Only when the active
        /// function is editing one of the MarkerXValue entries does it switch to the selected
        /// marker's entry; any other active function is left alone.
        /// </summary>
        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            MethodInvoker call = delegate()
            {
                if (this.ActiveFunction != null)
                    foreach (IParameter item in this.m_acprMeasurement.MarkerXValueArray)
                        if (this.ActiveFunction.SelectedObject != null && this.ActiveFunction.SelectedObject.Equals(item))
                        {
                            this.ActiveFunction.SelectedObject = this.m_acprMeasurement.MarkerXValueArray[this.m_acprMeasurement.SelectedMarker.Value - 1];
                            break;
                        }
            };
            this.SafeBeginInvoke(call);
        }

        protected void Graph_TraceRefreshed(object sender, EventArgs e)
        {
            UpdateMarkers();
        }

        private void Graph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Graph marker indices are 0-based and SelectedMarker is 1-based, so marker 2 maps to
            // index 1 in both the graph and MarkerXIndexArray.
            int activeMarkerIndex = m_acprMeasurement.SelectedMarker.Value - 1;
            m_acprMeasurement.MarkerXIndexArray[activeMarkerIndex].Value = (double)this.GraphResultWindow.m_acprGraph.Markers[activeMarkerIndex].XIndex;
        }

        /// <summary>
        /// Reformats the carrier powers, total carrier power and PSD reference in the current Y
        /// axis unit, then repaints the graph and table. It is posted to the UI thread by the Y
        /// Axis Unit subscription. While AcpResults or its carrier results are null nothing is
        /// reformatted, but the graph and table are still repainted.
        /// </summary>
        protected virtual void UpdateYAxisUnit()
        {
            if ((this.AcprMeasurement.AcpResults != null) &&
                (this.AcprMeasurement.AcpResults.CarrierResults != null))
            {
                CarrierPowerValue[] values = new CarrierPowerValue[this.AcprMeasurement.AcpResults.CarrierResults.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = new CarrierPowerValue();
                    string carrierPowerString = "";
                    // Carriers whose indexed power is present go through the shared unit
                    // converter. The others fall back to four-digit, NaN-aware formatting with the
                    // result's own unit string.
                    if (this.AcprMeasurement.IndexedCarrierPwrPresent(i) == true)
                    {
                        ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                        carrierPowerString = ParameterForUnitConversion.FormattedValue + " /";
                    }
                    else
                    {
                        carrierPowerString = String.Format("{0} {1} /", NumericStringFormatter.ToFourDigitsStringWithNanHandling(this.AcprMeasurement.AcpResults.CarrierResults[i].ResultPower, false), this.AcprMeasurement.AcpResults.CarrierResults[i].ResultUnit);
                    }

                    values[i].CarrierPower = carrierPowerString;
                    // The bandwidth text takes its frequency unit from the bandwidth value itself
                    // through FreqUnitString.
                    values[i].IntegBW = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsStringWithNanHandling(this.AcprMeasurement.AcpResults.CarrierResults[i].IntegBW, true), NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.CarrierResults[i].IntegBW));
                    values[i].Filter = this.AcprMeasurement.AcpResults.CarrierResults[i].Filter;
                }
                IIntParameter carrierResultSelectionParameter = m_data.SafeGet<IIntParameter>("AcpCarrierResult");

                AddCarrierPowerToAcprResultControl(values, carrierResultSelectionParameter);

                String newInChannelPwr = "";
                String newPsdRef = "";
                // The converter is shared, so each assignment must be followed by reading
                // FormattedValue before the next one, or the total carrier power text would be
                // overwritten by the PSD reference.
                ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.TotalCarrierPower;
                newInChannelPwr = ParameterForUnitConversion.FormattedValue + "/";
                ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.PsdReference;
                newPsdRef = ParameterForUnitConversion.FormattedValue;

                SetNewCarrierPowerValAndPsdRefVal(newInChannelPwr, newPsdRef); 
            }
            if (this.GraphResultWindow.m_acprGraph != null)
            {
                this.GraphResultWindow.m_acprGraph.Refresh(DrawEngine.RefreshType.Trace);
                this.GraphResultWindow.m_acprGraph.Invalidate(false);
                AcprResultControlInvalidate();
            }
        }

        /// <summary>
        /// Virtual hook that passes the carrier rows and the AcpCarrierResult value to the table;
        /// it does nothing when AcprResultControl is null.
        /// </summary>
        protected virtual void AddCarrierPowerToAcprResultControl(CarrierPowerValue[] carrierPowerValue, IIntParameter carrierResult)
        {
            if (this.AcprResultControl != null)
            {
                this.AcprResultControl.m_acprResultDisplay.AddCarrierPower(carrierPowerValue, carrierResult.Value);
            }
        }

        /// <summary>
        /// Writes the formatted total carrier power and PSD reference into the table; it does
        /// nothing when there is no table.
        /// </summary>
        protected virtual void SetNewCarrierPowerValAndPsdRefVal(string totalCarrierPow, string psdRef)
        {
            if (this.AcprResultControl != null)
            {
                this.AcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = totalCarrierPow;
                this.AcprResultControl.m_acprResultDisplay.PsdRefValue = psdRef;
            }
        }

        protected virtual void AcprResultControlInvalidate()
        {
            if (this.AcprResultControl != null)
            {
                this.AcprResultControl.m_acprResultDisplay.Invalidate(false);
            }
        }

        /// <summary>
        /// When new results have arrived, refreshes the gate trace, the graph control, and the
        /// carrier and offset rows. It then writes the summary carrier power, per-Hz power and PSD
        /// reference through the presentation formatter. TraceRefreshed is raised whether or not
        /// results were updated, so markers resync on every draw.
        /// </summary>
        public virtual void UpdateResults(bool resultsUpdated)
        {
            if (resultsUpdated)
            {
                UpdateGateTrace();
                GraphResultWindow.UpdateGraphResultControl();
                UpdateAllPowerResults();
                UpdateOffsetResults();
                if (this.AcprMeasurement.AcpResults != null)
                {
                    string carrierPow = this._acpPresentationLogic.CarrierPow(this.AcprMeasurement.AcpResults.TotalCarrierPower);
                    string carrierPsd = this._acpPresentationLogic.CarrierPsd();
                    // Carrier power text comes from the total carrier power; the per-Hz power and
                    // its unit come from the total carrier width.
                    this.AcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = carrierPow;
                    this.AcprResultControl.m_acprResultDisplay.CarrierPowerHz = this._acpPresentationLogic.CarrierPowerHz(this.AcprMeasurement.AcpResults.TotalCarrierWidth);
                    this.AcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = this._acpPresentationLogic.CarrierPowerHzUnit(this.AcprMeasurement.AcpResults.TotalCarrierWidth);
                    this.AcprResultControl.m_acprResultDisplay.PsdRefValue = carrierPsd;
                    // The PSD reference is shown only for the CARRIER measurement type.
                    this.AcprResultControl.m_acprResultDisplay.PsdRefVisible = (((MeasurementType)this.AcprMeasurement.MeasType.Value) == MeasurementType.CARRIER);
                }

                if (GraphResultWindow.m_acprGraph != null)
                {
                    //AcprGraphResult Repaint results
                    this.AcprResultControl.m_acprResultDisplay.Invalidate(false);
                }

                // Redraws the gate graph in full only while gate view is on; its trace data was
                // just set by UpdateGateTrace.
                if (m_gateView.Value)
                {
                    GateResultControl.m_gateGraph.Refresh(DrawEngine.RefreshType.Full);
                    GateResultControl.m_gateGraph.Invalidate(false);
                }
            }
            OnRefresh();
        }


        protected virtual void OnRefresh()
        {
            if (this.TraceRefreshed != null)
            {
                //do not sync it with sweep state. Should always respond to the change even the measurement is not running
                //e.g. Alpha line changed when Run Cont is on and it is stopped
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Any exception is reported through DebugAssert and swallowed, so a failed offset update
        /// does not stop the rest of UpdateResults.
        /// </summary>
        private void UpdateOffsetResults()
        {
            try
            {
                IOffsetResultsHolder[] offsetResults = this.AcprMeasurement.AcpResults.OffsetResults;
                if (offsetResults != null)
                {
                    OffsetPowerValue[] offsetPowerValues = _acpPresentationLogic.GetOffsetPowerValues(offsetResults);
                    this.AcprResultControl.m_acprResultDisplay.AddOffsetPower(offsetPowerValues);
                    IEnumParameter psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    // DBM_PER_HZ selects the per-Hz unit; every other PSD unit value is shown as
                    // per-MHz.
                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.DBM_PER_HZ)
                        this.AcprResultControl.m_acprResultDisplay.PsdUnit = AcprResultDisplay.PsdUnitType.PerHz;
                    else
                        this.AcprResultControl.m_acprResultDisplay.PsdUnit = AcprResultDisplay.PsdUnitType.PerMHz;
                }
            }
            catch (System.Exception ex)
            {
                AssertUtil.DebugAssert("UpdateOffsetResults() 4: ", false, "Couldn't update offset result.", ex.ToString());
            }
        }

        /// <summary>
        /// Table rows are updated only when carrier results exist and AcpCarrierResult is an
        /// integer parameter, whose value is passed along with the rows; exceptions are reported
        /// and swallowed.
        /// </summary>
        private void UpdateAllPowerResults()
        {
            try
            {
                if (this.AcprMeasurement.AcpResults.CarrierResults != null)
                {
                    CarrierPowerValue[] values = _acpPresentationLogic.GetCarrierPowerValues(this.AcprMeasurement.AcpResults.CarrierResults);

                    IIntParameter carrierResultSelectionParameter = m_data["AcpCarrierResult"] as IIntParameter;
                    if (carrierResultSelectionParameter != null)
                    {
                        this.AcprResultControl.m_acprResultDisplay.AddCarrierPower(values, carrierResultSelectionParameter.Value);
                    }
                }
            }
            catch (System.Exception ex)
            {
                AssertUtil.DebugAssert("UpdateAllPowerResults() 3: ", false, "Couldn't update all power results.", ex.ToString());
            }
        }

        /// <summary>
        /// Copies the zero-span trace into the gate graph while gate view is on, together with the
        /// sync trace when the unseen trace is enabled. It returns without touching the graph if
        /// the gate time or trace parameter is missing, or if the trace length disagrees with the
        /// measurement's DataAmount.
        /// </summary>
        protected void UpdateGateTrace()
        {
            try
            {
                IBooleanParameter gateViewParameter = this.DataDictionary.SafeGet<IBooleanParameter>("GateView");
                if (gateViewParameter.Value)
                {
                    ITimeParameter gateViewTime = this.DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                    if (gateViewTime == null)
                        return;

                    SAListParameter<float> zeroSpanData = m_data.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
                    if (zeroSpanData == null)
                        return;
                    if (zeroSpanData.Value.Length != this.AcprMeasurement.ZeroSpanTrace.DataAmount)
                        return;
                    // With one point, the step would be gate time divided by zero, so that single
                    // point is placed at half the gate view time with zero step. Otherwise the
                    // axis starts at GateViewStartTime with a step of gate time / (N - 1); 10 ms
                    // over 1001 points gives 10 µs.
                    GateResultControl.m_gateGraph.SweepTime = this.AcprMeasurement.ZeroSpanTrace.SweepTime;
                    // repair the ACLR crash when transitioning from spectrum to gating mode and vice versa.
                    if (this.AcprMeasurement.ZeroSpanTrace.DataAmount == 1)
                        GateResultControl.m_gateGraph.SelectedTraceData.Update(gateViewTime.Value / 2, 0.0, zeroSpanData.Value,
                            this.AcprMeasurement.ZeroSpanTrace.DataAmount, this.AcprMeasurement.ZeroSpanTrace.NumberOfValidPoints);

                    else
                        GateResultControl.m_gateGraph.SelectedTraceData.Update(m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value, gateViewTime.Value / (this.AcprMeasurement.ZeroSpanTrace.DataAmount - 1),
                                                                             zeroSpanData.Value, this.AcprMeasurement.ZeroSpanTrace.DataAmount, this.AcprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                    // Trace 1 holds the sync trace. It is shown only when the unseen trace is
                    // enabled and ZeroSpanSyncTrace exists, and it uses the same time axis as the
                    // main trace, but all DataAmount points count as valid.
                    if (this.AcprMeasurement.ZeroSpanTrace.EnableUnseenTrace)
                    {
                        SAListParameter<float> zeroSpanSyncData = m_data.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
                        if (zeroSpanSyncData == null)
                            GateResultControl.m_gateGraph.Traces[1].On = false;
                        else
                        {
                            GateResultControl.m_gateGraph.Traces[1].On = true;
                            // repair the ACLR crash when transitioning from spectrum to gating mode and vice versa.
                            if (this.AcprMeasurement.ZeroSpanTrace.DataAmount == 1)
                                GateResultControl.m_gateGraph.Traces[1].Update(gateViewTime.Value / 2, 0.0, zeroSpanSyncData.Value,
                                    this.AcprMeasurement.ZeroSpanTrace.DataAmount, this.AcprMeasurement.ZeroSpanTrace.DataAmount);
                            else
                            {
                                GateResultControl.m_gateGraph.Traces[1].Update(m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value, gateViewTime.Value / (this.AcprMeasurement.ZeroSpanTrace.DataAmount - 1),
                                                                                 zeroSpanSyncData.Value, this.AcprMeasurement.ZeroSpanTrace.DataAmount, this.AcprMeasurement.ZeroSpanTrace.DataAmount);
                            }
                        }
                    }
                    else
                        GateResultControl.m_gateGraph.Traces[1].On = false;
                }
            }
            catch (System.Exception ex)
            {
                AssertUtil.DebugAssert("UpdateGateTrace() 0: ", false, "Couldn't update gate traces.", ex.ToString());
            }
        }

        /// <summary>
        /// Either ready flag counts as new data. Both are cleared after the PASS/FAIL cell is set,
        /// so a later draw with no new acquisition calls UpdateResults(false), which only resyncs
        /// the markers.
        /// </summary>
        protected override void DrawResults()
        {
            // protect the trace data from being destroyed while trace is updated in the DAQ thread
            lock (this.m_acprMeasurement.DisplaySyncRoot)
            {
                UpdateResults(this.m_acprMeasurement.AcpResults.IsDataReady || this.m_acprMeasurement.AcpResults.IsEntireDataReady);
                if (this.m_acprMeasurement.AcpResults.IsDataReady || this.m_acprMeasurement.AcpResults.IsEntireDataReady)
                {
                    // Cell AB shows PASS or FAIL only while the limit test is on; otherwise it is
                    // set to a single space.
                    if (m_acprMeasurement.LimitTest.Value)
                    {
                        if (m_acprMeasurement.LimitTestResult.Value)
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
                        m_measBar.CellAB = " ";
                    }
                    // Cleared while still under the lock, marking these results as drawn.
                    this.m_acprMeasurement.AcpResults.IsDataReady = false;
                    this.m_acprMeasurement.AcpResults.IsEntireDataReady = false;
                }
            }
        }

        /// <summary>
        /// Needs m_gateView, which UpdateLayout assigns earlier. The Y Axis Unit handler is
        /// attached only when the dictionary holds that parameter, and it posts UpdateYAxisUnit to
        /// the UI thread.
        /// </summary>
        protected virtual void SubscribeEvents()
        {
            // Subscribing to the selectedMarker will affect some measurement types
            EventConnectionManager.Add(m_acprMeasurement.SelectedMarker, new EventHandler(OnSelectedMarkerChanged));

            // subscribing the Y Axis Unit will affect the displayed power results.
            IParameter parameter = null;

            if (m_data.Contains("Y Axis Unit"))
            {
                parameter = m_data.SafeGet<IEnumParameter>("Y Axis Unit");
                EventConnectionManager.Add(parameter, delegate(object sender, EventArgs args)
                {
                    ControlsHelper.SafeBeginInvoke(this, UpdateYAxisUnit);
                });
            }

            // subscribing the GateView will affect whether display the gate graph window or not
            EventConnectionManager.Add(m_gateView, new EventHandler(OnGateViewChanged));
        }

        private void OnGateViewChanged(object sender, EventArgs args)
        {
            // Runs the layout change on the UI thread; toggling gate view just switches between
            // the two stored layouts.
            this.SafeBeginInvoke(UpdateLayout);
        }


        /// <summary>
        /// Instance wrapper that feeds the current graph, marker handler, dictionary and active
        /// function to the static worker below.
        /// </summary>
        protected void UpdateMarkers()
        {
            UpdateMarkers(this.GraphResultWindow.m_acprGraph, this.m_acprMeasurement.MarkerDataHandler, this.DataDictionary, this.ActiveFunction);
        }

        // The main job of this method is to synchronized the markers with the trace data by the SpectrumMarkerDataHandler
        private static void UpdateMarkers(DisplayBase acprGraph, AcprMarkerDataHandler deltaHandler, IDataDictionary dataDictionary, Agilent.SA.AppCommon.ActiveFunctionControl activeFunctionControl)
        {
            // An active marker takes its mode from the handler's marker type: Normal, or Delta
            // with the handler's reference, while other types keep their current mode. Its X index
            // is rounded with Math.Round's default to-even rule (12.5 becomes 12, 13.5 becomes
            // 14), it takes its absolute Y, and its trace comes from MarkerTraceEnum. A marker
            // that is off is set to Off.
            int i;

            for (i = 0; i < MARKER_NUM; i++)
            {
                MarkerDisplay markers = acprGraph.Markers;
                if (deltaHandler.GetMarkerState(i))
                {
                    MarkerDepInfos.MarkerType type = deltaHandler.GetMarkerType(i);

                    switch (type)
                    {
                        case MarkerDepInfos.MarkerType.Normal:
                            markers[i].Mode = MarkerMode.Normal;
                            break;

                        case MarkerDepInfos.MarkerType.Delta:
                            markers[i].RefNumber = deltaHandler.GetMarkerReference(i);
                            markers[i].Mode = MarkerMode.Delta;
                            break;

                        default:
                            break;
                    }
                    markers[i].XIndex = (int)Math.Round(deltaHandler.GetMarkerXIndex(i));
                    markers[i].Y = deltaHandler.GetMarkerAbsYPosition(i);
                    IEnumParameterArray markertoTraces = dataDictionary.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
                    // MarkerTraceEnum values are 1-based: value 1 selects Traces[0], value 2
                    // selects Traces[1], and so on.
                    markers[i].TraceData = acprGraph.Traces[((int)markertoTraces[i].Value) - 1];
                }
                else
                    markers[i].Mode = MarkerMode.Off;
            }

            //end editing marker if the selected marker is off
            if (!activeFunctionControl.InputInProgress())
            {
                activeFunctionControl.EndInput();
            }
            // GetSelectedMarker is 1-based, as the - 1 indexing of the value arrays shows; the
            // readout lines are refreshed only while some marker is on, and otherwise keep their
            // last text.
            int selectedMarkerInt = deltaHandler.GetSelectedMarker();
            acprGraph.SelectedMarker = selectedMarkerInt;
            if (deltaHandler.IsAnyMarkerOn)
            {
                IDoubleParameterArray markerXValueArray = dataDictionary.SafeGet("MarkerXValue") as IDoubleParameterArray;
                if (markerXValueArray != null)
                {
                    acprGraph.MarkerReadOut.FirstLineText.FormatedString = markerXValueArray[(selectedMarkerInt - 1)].FormattedValue;
                }

                IAmplitudeParameterArray markerYValueArray = dataDictionary.SafeGet("MarkerYValue") as IAmplitudeParameterArray;
                if (markerYValueArray != null)
                {
                    // Passes whether the selected marker is Delta, so the Y readout text is built
                    // for that marker type.
                    acprGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(
                        markerYValueArray[(selectedMarkerInt - 1)], deltaHandler.GetMarkerType(selectedMarkerInt - 1).Equals(MarkerDepInfos.MarkerType.Delta));
                }
            }
            acprGraph.Invalidate(false);
        }

        //-------------Args Related---------------
        public AcprGraphResult GraphResultWindow
        {
            get { return m_acprGraphResult; }
            set { m_acprGraphResult = value; }
        }

        public AcprResultControl AcprResultControl
        {
            get { return m_acprResultControl; }
            set { m_acprResultControl = value; }
        }

        public CommonGateResultControl GateResultControl
        {
            get { return m_gateResultControl; }
            set { m_gateResultControl = value; }
        }

        public AcprMeasurement AcprMeasurement
        {
            get { return m_acprMeasurement; }
            set { m_acprMeasurement = value; }
        }

        public IBooleanParameter GateView
        {
            // Assigned each time AddAcprControls runs; it stays null until the first layout is
            // applied.
            get { return m_gateView; }
            set { m_gateView = value; }
        }

        public IAmplitudeUnitConverter ParameterForUnitConversion
        {
            get { return m_parameterForUnitConversion; }
            set { m_parameterForUnitConversion = value; }
        }
    }
}
