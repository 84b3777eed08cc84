/*
 * Builds and drives the display side of a DigitalCATVEvmMeasurement. The constructor pulls shared
 * parameters from the measurement's data dictionary, creates the measurement bar and seven result
 * views, and wires parameter-change events to handlers. The "ViewSwitch" enum parameter chooses
 * the active view. SwitchView also turns decoding on for the BER view and turns it back off on
 * leaving, but only if it was the one that turned it on. DrawResults updates the measurement bar
 * text and redraws only the selected view under the measurement's SyncRoot lock, using the
 * "IsResultsUpdated" flag to skip repeat polar and quad redraws. The Process*Key overrides open
 * soft panels, and the amplitude and span panels call back into OnAmplitudePressed and
 * OnSpanPressed, which bind the panel buttons to the scale parameters of the focused view and
 * window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Resources;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System.Collections;
using AnalysisFlat;
using Agilent.TM.MeasApplications.DigitalCATVEvmMeasurement;
using Agilent.SA.Graph.Ui;
using Agilent.SA.Utils;
using ScLib;
using SA.Common.Api;
using Agilent.SA.ComponentHelpKeys;


namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    using OfdmaUtilities = Agilent.SA.Graph.OfdmaUtilities;
    /// <summary>
    /// View container for the digital CATV EVM measurement.
    /// </summary>
    [DesignerCategory("")]
    public class DigitalCATVEvmViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Designer component container, created in InitializeComponent and disposed in Dispose
        /// when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The owning measurement, cast from the IMeasurement given to the constructor; the cast
        /// throws InvalidCastException if another measurement type is passed. DrawResults locks on
        /// its SyncRoot before drawing.
        /// </summary>
        private DigitalCATVEvmMeasurement m_ParentMeas;
        /// <summary>
        /// Graphs gathered by CreateGraphTables from the containers passed to it; the constructor
        /// passes only the polar view.
        /// </summary>
        private DisplayBase[] m_Graphs;
        /// <summary>
        /// The measurement's data dictionary. Most parameters in this class are looked up in it by
        /// string key, so the keys here must match the names the measurement registers.
        /// </summary>
        private IDataDictionary m_Data;
        /// <summary>
        /// Table read from the "PlatformDatabase" entry of the data dictionary.
        /// </summary>
        private Hashtable m_Platform;
        private DigitalVideoCommonMeasBar m_MeasurementBar;
        /// <summary>
        /// Termination provider built over the same data dictionary and handed to the base class as
        /// its TerminationProvider before any views exist.
        /// </summary>
        protected DVBTerminationProvider m_SOAppsTerminationProvider;

        private IBooleanParameter m_IsPausing;
        /// <summary>
        /// The "ViewSwitch" enum parameter. Its Value and PreviousValue are cast to ViewType to
        /// pick the active view, the drawing branch and the soft panels.
        /// </summary>
        private IEnumParameter m_ViewType;
        protected IBooleanParameter m_GraticuleOn;        //GraticuleOn flag only for Graph-Setting
        protected IBooleanParameter m_SystemGraticuleOn;   //SystemGraticuleOn flag for PeakTable graticule

        private IFrequencyParameter m_CenterFrequency;
        /// <summary>
        /// Drives the "EQ" text in measurement-bar cell A3.
        /// </summary>
        private IBooleanParameter m_EqualizerState;
        /// <summary>
        /// Read in DrawResults to label the radio standard in measurement-bar cell E2.
        /// </summary>
        private IEnumParameter m_radioStd;
        /// <summary>
        /// DecodingFlag is forced on while the BER view is chosen. DecodingFlagRecord remembers
        /// that SwitchView did this, so leaving BER turns decoding off only in that case.
        /// </summary>
        private IBooleanParameter m_DecodingState;
        private IBooleanParameter m_DecodingStateRecord;
        private IBooleanParameter m_EnforceAtten;

        /// <summary>
        /// Result views, each created once in CreateViews and shown with ActiveView. They stay null
        /// on the parameterless constructor path.
        /// </summary>
        private IqMeasuredPolarView m_PolarView;
        private IqErrorQuadView m_QuadView;
        private ChannelFreqResponseView m_ChannelFreqResponseView;
        private ChannelImpulseResponseView m_ChannelImpulseRespView;
        private BERResultView m_BERResultView;
        private NumericResultSummaryView m_NumericResultSummaryView;
        private PeakTableView m_PeakTableView;
        /// <summary>
        /// Names assigned to the views in CreateViews; the peak-table view is named with a literal
        /// instead of a constant.
        /// </summary>
        const string PolarViewName = "Polar View";
        const string QuadViewName = "Quad View";
        const string ChannelFreqResponseViewName = "Channel Frequency Response View";
        const string ChannelImpulseResponseViewName = "Channel Impulse Response View";
        const string CIRTestViewName = "CIR Test View";
        const string BERViewName = "BER View";
        const string NumericResultSummaryViewName = "Numeric Results Summary";


        /// <summary>
        /// Handles the Marker and Peak Search keys. It is built last in the constructor from the
        /// data dictionary, this container and the measurement's MarkerDataHandler.
        /// </summary>
        private MarkerUIHandler m_markerUIHandler;

        /// <summary>
        /// The measurement this container shows; null when the parameterless constructor was used.
        /// </summary>
        public DigitalCATVEvmMeasurement ParentMeas
        {
            get
            {
                return m_ParentMeas;
            }
        }

        /// <summary>
        /// Raised at the end of each DrawResults pass, inside the SyncRoot lock and after the
        /// update flag is cleared, whatever view is selected, as long as the parent measurement is
        /// not null.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Parameterless constructor for designer use. It only runs InitializeComponent, so the
        /// data dictionary, measurement bar, views and marker handler all stay null.
        /// </summary>
        public DigitalCATVEvmViewContainer() : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters. Parameters must be fetched in InitializeDataObjects before
        /// InitializeMBandAF reads m_EqualizerState. The views must exist before CreateGraphTables
        /// reads m_PolarView's graphs. The termination provider is set on the base before any of
        /// these steps run.
        /// </summary>
        public DigitalCATVEvmViewContainer(IMeasurement theMeas,
                                            IApplicationView parentView)
            : base(theMeas, parentView)
        {
           m_ParentMeas = (DigitalCATVEvmMeasurement)theMeas;
            m_Data = ((MeasurementBase)m_ParentMeas).DataDictionary;
            m_Platform = m_Data.SafeGet<Hashtable>("PlatformDatabase");
            m_SOAppsTerminationProvider = new DVBTerminationProvider(m_Data);
            base.TerminationProvider = m_SOAppsTerminationProvider as TerminationsProvider;

            OfdmaUtilities.OfdmaColorUtilities ofdmaStyle = new OfdmaUtilities.OfdmaColorUtilities();

            // This call is required by the ASCMeasView Designer.
            this.InitializeComponent();

            // Data Objects
            InitializeDataObjects();

            // Supporting MeasurementBar/ActiveFunction
            InitializeMBandAF();

            CreateSoftPanels();
            SetupSoftPanelHelpContext();

            CreateViews();
            CreateGraphTables( new IGraphContainer[] { this.m_PolarView } );

            m_markerUIHandler = new MarkerUIHandler(m_Data, this, m_ParentMeas.MarkerDataHandler);
        }

        /// <summary>
        /// Load handler.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Dispose component
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not when called from a
            // finalizer; base disposal runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize component
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "DTMBEvmViewContainer";
        }


        /// <summary>
        /// Looks up the parameters this container reads and subscribes to view-switch changes
        /// through the base EventConnectionManager. The graticule subscription is guarded, so
        /// nothing is subscribed while m_SystemGraticuleOn is null at this point.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ViewType = m_Data.SafeGet<IEnumParameter>("ViewSwitch");
            m_IsPausing = m_Data.SafeGet<IBooleanParameter>("m_isPausing");
            m_EnforceAtten = m_Data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_CenterFrequency = m_Data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_EqualizerState = m_Data.SafeGet<IBooleanParameter>("EqualizerFlag");
            m_radioStd = m_Data.SafeGet<IEnumParameter>("Radio Std");
            m_DecodingState = m_Data.SafeGet<IBooleanParameter>("DecodingFlag");
            m_DecodingStateRecord = m_Data.SafeGet<IBooleanParameter>("DecodingFlagRecord");

            // Every change of the view selector reaches SwitchView by way of
            // ViewSwitch_ValueChanged.
            EventConnectionManager.Add(m_ViewType, new EventHandler(ViewSwitch_ValueChanged));
            if (m_SystemGraticuleOn != null) EventConnectionManager.Add(m_SystemGraticuleOn, new EventHandler(UpdateGraticuleState));
        }

        /// <summary>
        /// Builds the measurement bar docked at the top of the container and shows the equalizer
        /// state in it. It then registers the bar as the base MeasurementBar and puts Center
        /// Frequency in the active-function area.
        /// </summary>
        private void InitializeMBandAF()
        {
            m_MeasurementBar = new DigitalVideoCommonMeasBar(m_ParentMeas, "DCTV", true, false, true, false, true, false);
            m_MeasurementBar.BackColor = System.Drawing.SystemColors.Control;
            m_MeasurementBar.Dock = DockStyle.Top;
            m_MeasurementBar.Location = new System.Drawing.Point(0, 0);
            m_MeasurementBar.Name = "DigitalCATVMeasBar";


            // Cell A3 reads "EQ" while the equalizer parameter is true. It is empty when the
            // parameter is false or missing.
            if (m_EqualizerState != null)
            {
                if (m_EqualizerState.Value == true)
                    m_MeasurementBar.CellA3 = "EQ";
                else
                    m_MeasurementBar.CellA3 = string.Empty;
            }
            else
                m_MeasurementBar.CellA3 = string.Empty;

            // Subscribing first and then calling the handler once keeps A3 in step with later
            // equalizer changes. The direct call goes through the same invoke path that real
            // change events use.
            if (m_EqualizerState != null)
            {
                EventConnectionManager.Add(m_EqualizerState as IParameter, new EventHandler(OnEQState_ValueChanged));
                OnEQState_ValueChanged(m_EqualizerState, EventArgs.Empty);
            }

            // The bar is added to Controls and given the connection manager for its own
            // value-change events before it is assigned to the base MeasurementBar.
            // UpdateAssociations runs only after that assignment.
            this.Controls.Add(m_MeasurementBar);
            m_MeasurementBar.InitializeValueChangedEvents(EventConnectionManager);
            MeasurementBar = m_MeasurementBar;

            UpdateAssociations();

            // The active function starts on Center Frequency, fetched again by key rather than
            // taken from m_CenterFrequency.
            ActiveFunction.SelectedObject = m_Data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// The frequency panel is the default panel; ProcessFrequencyKey opens the same panel type.
        /// </summary>
        private void CreateSoftPanels()
        {
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        private void SetupSoftPanelHelpContext()
        {

        }

        /// <summary>
        /// Creates every result view bound to the measurement and adds it to the container. Each
        /// view fills the container except the peak table, whose Dock is left unchanged. The method
        /// then subscribes to the "PeakTableOn" switch and starts on the polar view, which is also
        /// set as the default view.
        /// </summary>
        private void CreateViews()
        {
            //Create ResultViewClasses here
            m_PolarView = new IqMeasuredPolarView(m_ParentMeas);
            m_PolarView.ViewName = PolarViewName;
            m_PolarView.Dock = DockStyle.Fill;
            AddView(m_PolarView);

            m_QuadView = new IqErrorQuadView(m_ParentMeas);
            m_QuadView.ViewName = QuadViewName;
            m_QuadView.Dock = DockStyle.Fill;
            AddView(m_QuadView);

            m_ChannelFreqResponseView = new ChannelFreqResponseView(m_ParentMeas);
            m_ChannelFreqResponseView.ViewName = ChannelFreqResponseViewName;
            m_ChannelFreqResponseView.Dock = DockStyle.Fill;
            AddView(m_ChannelFreqResponseView);

            m_ChannelImpulseRespView = new ChannelImpulseResponseView(m_ParentMeas);
            m_ChannelImpulseRespView.ViewName = ChannelImpulseResponseViewName;
            m_ChannelImpulseRespView.Dock = DockStyle.Fill;
            AddView(m_ChannelImpulseRespView);

            m_BERResultView = new BERResultView(m_ParentMeas);
            m_BERResultView.ViewName = BERViewName;
            m_BERResultView.Dock = DockStyle.Fill;
            AddView(m_BERResultView);

            // "Peak Table" view
            m_PeakTableView = new PeakTableView(m_ParentMeas);
            m_PeakTableView.ViewName = "Peak Table";
            AddView(m_PeakTableView);

            // Changes to the peak-table switch are handled in PeakTableOnOffChanged. This lookup
            // uses the base _dataDictionary rather than m_Data.
            IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            EventConnectionManager.Add(isPeakTableOn, PeakTableOnOffChanged);

            m_NumericResultSummaryView = new NumericResultSummaryView(m_ParentMeas);
            m_NumericResultSummaryView.ViewName = NumericResultSummaryViewName;
            m_NumericResultSummaryView.Dock = DockStyle.Fill;
            AddView(m_NumericResultSummaryView);

            ActiveView(m_PolarView);
            DefaultView = m_PolarView;
        }

        /// <summary>
        /// Sets cell A3 from the equalizer flag through ControlsHelper.SafeBeginInvoke on this
        /// container. InitializeMBandAF also calls it once directly.
        /// </summary>
        public void OnEQState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
            () =>
            {
                if (m_EqualizerState != null)
                {
                    if (m_EqualizerState.Value == true)
                        m_MeasurementBar.CellA3 = "EQ";
                    else
                        m_MeasurementBar.CellA3 = "";
                }
                else
                    m_MeasurementBar.CellA3 = string.Empty;
            }
            );
        }

        /// <summary>
        /// Descripion: Switch different view
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // Hands SwitchView to the container's invoke helper instead of running it inside the
            // parameter's change event.
            ControlsHelper.SafeBeginInvoke(this,
            () =>
            {
            SwitchView();
            }
        );
        }

        /// <summary>
        /// Marks results as updated so the next DrawResults redraws the polar or quad view. It then
        /// undoes any decoding that was started for BER and activates the view for the new
        /// ViewSwitch value. Values not listed fall back to the polar view.
        /// </summary>
        private void SwitchView()
        {
            IBooleanParameter upDateFlag = m_Data.SafeGet<IBooleanParameter>("IsResultsUpdated");
            upDateFlag.Value = true;

            // Example: with decoding off, choosing BER sets both flags to true. Choosing Polar
            // next sees PreviousValue BER with the record flag set, so both flags go back to
            // false. If decoding was already on before BER, the record flag stays false and
            // decoding stays on after leaving BER.
            if ((ViewType)m_ViewType.PreviousValue == ViewType.BER && m_DecodingStateRecord.Value)
            {
                m_DecodingState.Value = false;
                m_DecodingStateRecord.Value = false;
            }

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Polar:
                    ActiveView(m_PolarView);
                    break;
                case ViewType.Quad:
                    ActiveView(m_QuadView);
                    break;
                case ViewType.ChannelFrequencyResponse:
                    ActiveView(m_ChannelFreqResponseView);
                    break;
                case ViewType.ChannelImpulseResponse:
                    // With the peak table on, choosing the impulse-response view shows the peak
                    // table instead. SwitchToViewHandler hands off adding its display, and then
                    // ActiveView selects it.
                    if (_dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn").Value)
                    {
                        SwitchToViewHandler(m_PeakTableView);
                        ActiveView(m_PeakTableView);
                    }
                    else
                    {
                        ActiveView(m_ChannelImpulseRespView);
                    }
                    break;
                case ViewType.BER:
                    // Decoding is switched on only if it was off, and the record flag notes that
                    // this method switched it on.
                    if (!m_DecodingState.Value)
                    {
                        m_DecodingState.Value = true;
                        m_DecodingStateRecord.Value = true;
                    }
                    ActiveView(m_BERResultView);
                    break;
                case ViewType.NumericResults:
                    ActiveView(m_NumericResultSummaryView);
                    break;
                default:
                    ActiveView(m_PolarView);
                    break;
            }
        }

        private void PeakTableOnOffChanged(object sender, EventArgs e)
        {
            // The switch is read again by key on each change, and the view selector decides
            // whether the change has any visible effect.
            IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");

            // Turning the peak table on brings it up only when the impulse-response view is
            // selected; turning it off returns to the impulse-response trace only when that view
            // is selected, otherwise the current view is kept.
            if (isPeakTableOn.Value && ((ViewType)m_ViewType.Value) == ViewType.ChannelImpulseResponse)
            {
                SwitchToViewHandler(m_PeakTableView);
                ActiveView(m_PeakTableView);
            }
            else if (((ViewType)m_ViewType.Value) == ViewType.ChannelImpulseResponse)
            {
                ActiveView(m_ChannelImpulseRespView);
            }
        }

        protected delegate void SwitchViewDelegate(PeakTableView candidateView);

        /// <summary>
        /// Runs SwitchToView through the invoke helper for this container. SwitchView and
        /// PeakTableOnOffChanged both call it before ActiveView.
        /// </summary>
        protected void SwitchToViewHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this,
            () =>
            {
                SwitchToView(candidateView);
            }
            );
        }

        /// <summary>
        /// Same pattern as SwitchToViewHandler, but for SwitchFromViewOff, which does nothing here
        /// unless a derived container overrides it.
        /// </summary>
        protected void SwitchFromViewOffHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this,
            () =>
            {
              SwitchFromViewOff(candidateView);
            }
            );
        }

        /// <summary>
        /// Adds the peak table's data display and calls its SetActiveView with this container. A
        /// derived container may override this.
        /// </summary>
        protected virtual void SwitchToView(PeakTableView candidateView)
        {
            candidateView.AddDataDisplay();
            candidateView.SetActiveView(this);
        }

        protected virtual void SwitchFromViewOff(PeakTableView candidateView)
        {
        }

        /// <summary>
        /// Description: Graticule on/off switch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateGraticuleState(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
            () =>
            {
            this.m_GraticuleOn.Value = this.m_SystemGraticuleOn.Value;
            }
            );
        }

        /// <summary>
        /// Updates cell E2 with the radio standard. Then, under the measurement's SyncRoot, it
        /// draws the view for the current ViewSwitch value, clears cell AB, resets the update flag
        /// and raises TraceRefreshed.
        /// </summary>
        protected override void DrawResults()
        {
            if (m_radioStd != null)
            {
                // The enum value's text picks the label. J83B and J83C get their own names, while
                // J83A and any other value show DVB-C. Example: a value whose ToString is "J83C"
                // sets E2 to the radio-standard prefix followed by "J.83/C".
                switch (m_radioStd.Value.ToString())
                {
                    case "J83B":
                        m_MeasurementBar.CellE2 = NameStringMeasBar.RadioStandard + "J.83/B";
                        break;
                    case "J83C":
                        m_MeasurementBar.CellE2 = NameStringMeasBar.RadioStandard + "J.83/C";
                        break;
                    case "J83A":
                    default:
                        m_MeasurementBar.CellE2 = NameStringMeasBar.RadioStandard + "DVB-C";
                        break;
                }
            }
            else
                m_MeasurementBar.CellE2 = string.Empty;
            // With no parent measurement nothing below runs: no view is drawn, the update flag
            // stays set and TraceRefreshed is not raised. The lock keeps drawing from overlapping
            // other code that locks the same SyncRoot.
            var m = m_ParentMeas;
            if (m != null)
            lock (m.SyncRoot)
            {
                IBooleanParameter upDateFlag = m_Data.SafeGet<IBooleanParameter>("IsResultsUpdated");

                switch ((ViewType)m_ViewType.Value)
                {
                    case ViewType.Polar:
                        {
                            // Polar and quad redraw only when IsResultsUpdated is true. The other
                            // views redraw on every pass.
                            if (upDateFlag.Value == true)
                            {
                                m_PolarView.DrawResults();
                            }

                            // Every listed view clears cell AB and turns it off, so the AB cell is
                            // never used while these views are shown.
                            m_MeasurementBar.CellAB = string.Empty;
                            m_MeasurementBar.UseCellAB = false;
                            break;
                        }
                    case ViewType.Quad:
                        {
                            if (upDateFlag.Value == true)
                            {
                                m_QuadView.DrawResults();
                            }

                            m_MeasurementBar.CellAB = string.Empty;
                            m_MeasurementBar.UseCellAB = false;
                            break;
                        }
                    case ViewType.ChannelFrequencyResponse:
                        {
                            m_ChannelFreqResponseView.DrawResults();
                            m_MeasurementBar.CellAB = string.Empty;
                            m_MeasurementBar.UseCellAB = false;
                            break;
                        }
                    case ViewType.ChannelImpulseResponse:
                        {
                            // Draws whichever of the impulse-response trace or the peak table is
                            // showing. The peak table also gets an explicit repaint through
                            // RefreshPaintHandler with a null event argument.
                            if (!_dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn").Value)
                            {
                                m_ChannelImpulseRespView.DrawResults();
                            }
                            else
                            {
                                m_PeakTableView.DrawResults();
                                m_PeakTableView.RefreshPaintHandler(this,null);
                            }
                            m_MeasurementBar.CellAB = string.Empty;
                            m_MeasurementBar.UseCellAB = false;
                            break;
                        }
                    case ViewType.BER:
                        {
                            m_BERResultView.DrawResults();
                            m_MeasurementBar.CellAB = string.Empty;
                            m_MeasurementBar.UseCellAB = false;
                            break;
                        }
                    case ViewType.NumericResults:
                        {
                            m_NumericResultSummaryView.DrawResults();
                            m_MeasurementBar.CellAB = string.Empty;
                            m_MeasurementBar.UseCellAB = false;
                            break;
                        }
                    default:
                        break;
                }
                // Cleared after drawing, so later passes skip the polar and quad redraws until
                // something sets the flag again, as SwitchView does.
                upDateFlag.Value = false;
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Flattens the Graphs of each given container into one DisplayBase array. An empty input
        /// gives an empty array, and ToArray throws if any graph cannot be cast to DisplayBase.
        /// </summary>
        private void CreateGraphTables(IGraphContainer[] views)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            for (int n = 0; n < views.Length; ++n)
            {
                list.AddRange(views[n].Graphs);
            }

            m_Graphs = (DisplayBase[])list.ToArray(typeof(DisplayBase));
        }

        /// <summary>
        /// Opens the same frequency panel type that CreateSoftPanels sets as the default.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// Chooses the X-scale panel for the current view. Where an x axis can be set, the panel
        /// gets OnSpanPressed as its callback: the frequency response, the quad view's three error
        /// traces, and the impulse response with its own CIR panel type. Elsewhere an empty panel
        /// carries only the help number. A view type not listed leaves the panel unchanged.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            int helpFrame = 41789;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Polar:
                case ViewType.BER:
                    PanelBase.SetContext(new SoftPanelActivationInfo(
                      typeof(XScalePanelInfo_empty), new object[] { helpFrame }));

                    break;
                case ViewType.ChannelFrequencyResponse:
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(
                                                 typeof(XScalePanelInfo),
                                                 new object[] { new EventHandler(OnSpanPressed), helpFrame }));
                        break;
                    }

                case ViewType.Quad:
                    {
                        // In the quad view only the EVM/MER, magnitude-error and phase-error trace
                        // windows get the adjustable panel. Any other focused window gets the
                        // empty one.
                        switch (m_QuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.EVMMerTrace:
                            case IqErrorQuadWindowTypeEnum.MagnitudeErrorTrace:
                            case IqErrorQuadWindowTypeEnum.PhaseErrorTrace:
                                {
                                    PanelBase.SetContext(new SoftPanelActivationInfo(
                                                   typeof(XScalePanelInfo),
                                                   new object[] { new EventHandler(OnSpanPressed), helpFrame }));
                                    break;
                                }
                            default:
                                {
                                    PanelBase.SetContext(new SoftPanelActivationInfo(
                                                typeof(XScalePanelInfo_empty),
                                                new object[] { helpFrame }));
                                    break;
                                }
                        }
                        break;
                    }

                case ViewType.NumericResults:
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(
                                                typeof(XScalePanelInfo_empty),
                                                new object[] { helpFrame }));
                        break;
                    }
                case ViewType.ChannelImpulseResponse:
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(
                                                                  typeof(XScalePanelInfo_CIR),
                                                                  new object[] { new EventHandler(OnSpanPressed), helpFrame }));
                        break;
                    }
            }
        }

        /// <summary>
        /// The select code is passed as the last panel argument. It is 1 to 3 for the quad view's
        /// EVM/MER, magnitude and phase error traces and 4 to 6 for the frequency response's
        /// amplitude, phase and group-delay windows. It is 0 for any other view or focus. Example:
        /// the frequency response view with PhaseVsFreq focused gives select 5.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            int helpFrame = 41701;
            int select = 0;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Quad:
                    switch (m_QuadView.WindowFocus)
                    {
                        case IqErrorQuadWindowTypeEnum.EVMMerTrace:
                            select = 1;
                            break;
                        case IqErrorQuadWindowTypeEnum.MagnitudeErrorTrace:
                            select = 2;
                            break;
                        case IqErrorQuadWindowTypeEnum.PhaseErrorTrace:
                            select = 3;
                            break;
                    }
                    break;
                case ViewType.ChannelFrequencyResponse:
                    switch (m_ChannelFreqResponseView.WindowFocus)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmpVsFreq:
                            select = 4;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.PhaseVsFreq:
                            select = 5;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GroupDelayVsFreq:
                            select = 6;
                            break;
                    }
                    break;
            }

            // Panel arguments in order are the binding callback, two null slots, the help number
            // and the select code.
            object[] args = new object[] { new EventHandler(OnAmplitudePressed), null, null, helpFrame, select };

            // Numeric results get an empty Y panel. View types not listed leave the panel
            // unchanged.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Quad:
                case ViewType.ChannelFrequencyResponse:
                case ViewType.Polar:
                case ViewType.BER:
                case ViewType.ChannelImpulseResponse:
                    //  Change to handle nested soft key problems ....
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), args));
                    break;
                case ViewType.NumericResults:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty), new object[] { helpFrame }));
                    break;
                default:
                    break;
            }

            // When the peak table is the current view, the Y-scale panel is set again with the
            // same arguments, so the adjustable panel is what ends up shown.
            if (CurrentView == m_PeakTableView)//Change Amptitude softkey for PeakTableView
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), args));

        }

        /// <summary>
        /// Runs the base handling first, then replaces the panel with a blank one titled from
        /// SoftpanelResources.BandWidth.
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();

            PanelBase.SetContext
                (new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.BandWidth, 41736 }));
        }

        /// <summary>
        /// Passes this container as the only argument of the view/display panel.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmViewDisplayPanelInfo), new object[] { this }));
        }

        /// <summary>
        /// Runs the base handling first, then replaces the panel with a blank one titled from
        /// SoftpanelResources.TraceDetector.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();

            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.TraceDetector, 41818 }));
        }

        /// <summary>
        /// Both marker keys are handed to the marker UI handler built at the end of the
        /// constructor.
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
        /// The next-marker key and the marker-function key both open blank panels that carry only a
        /// title resource and a help number.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MarkerTo, 41750 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MarkerFunction, 41749 }));
        }

        /// <summary>
        /// The trigger panel gets the data dictionary and a true flag, passed as they stand.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { m_Data, true }));
        }

        /// <summary>
        /// The sweep panel gets the base data dictionary, the key of the pausing flag and two
        /// numbers, passed as they stand.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(
            new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new object[] { _dataDictionary, "m_isPausing", 3273, 3290 })
            );
        }

        /// <summary>
        /// After the base moves focus to the next window, the new focus is written to the view's
        /// focus parameter, and any open scale panel is rebuilt for the new window.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();

            //update windows focus show in measurement bar
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Quad:
                    // Only the quad and frequency-response views have a focus parameter; other
                    // views skip this step.
                    var FocusWindow = m_Data.SafeGet<IEnumParameter>("QuadViewFocusWindow");
                    FocusWindow.Value = m_QuadView.WindowFocus;
                    break;
                case ViewType.ChannelFrequencyResponse:
                    var RespViewFocusWindow = m_Data.SafeGet<IEnumParameter>("FreqResponseViewFocusWindow");
                    RespViewFocusWindow.Value = m_ChannelFreqResponseView.WindowFocus;
                    break;
            }

            // If a Y-scale panel is showing, ProcessAmplitudeKey opens it again so its buttons
            // bind to the newly focused window. An X-scale panel is opened again the same way
            // through ProcessSpanKey. The type tests are exact, so a derived panel type does not
            // match.
            CommonSoftPanel currentPanelContext = PanelBase.CurrentContext as CommonSoftPanel;
            if (currentPanelContext != null)
            {
                if (currentPanelContext.CurrentSoftPanelInfo != null)
                {
                    if (currentPanelContext.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo)) ||
                        currentPanelContext.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo_empty)))
                        ProcessAmplitudeKey();
                }
            }
            if (currentPanelContext != null)
            {
                if (currentPanelContext.CurrentSoftPanelInfo != null)
                {
                    if (currentPanelContext.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo)) ||
                        currentPanelContext.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo_empty)))
                        ProcessSpanKey();
                }
            }
        }

        /// <summary>
        /// The measurement setup panel receives the parent measurement.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { m_ParentMeas }));
        }

        #region YScalePressed related
        /// <summary>
        /// Callback from the Y-scale panel. It binds the reference value, per-division, reference
        /// position and auto-scale buttons to the data-dictionary parameters of the current view
        /// and focused window, and sets each button's help number. Nothing is bound if the sender
        /// is not a YScalePanelInfo, or if the view is polar, BER or numeric results.
        /// </summary>
        private void OnAmplitudePressed(object sender, System.EventArgs e)
        {
            YScalePanelInfo yPanelInfo = sender as YScalePanelInfo;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Quad:
                    if (yPanelInfo != null)
                    {
                        switch (m_QuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.EVMMerTrace:
                                // When YScaleType is Mer, the EVM/MER window uses the MER
                                // reference and division parameters; otherwise it uses the EVM
                                // ones. Reference position and auto-scale come from the EVM
                                // parameters in both cases. The MER reference and division buttons
                                // get help number 0.
                                if (m_Data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(YScaleType.Mer))
                                {
                                    yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleRefMer");
                                    yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleDivMer");
                                    yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                                    yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoEvm");

                                    yPanelInfo.YScaleRefValueButton.HelpContext = 0;
                                    yPanelInfo.YScaleDivButton.HelpContext = 0;
                                    yPanelInfo.YScaleRefPosButton.HelpContext = 41723;
                                    yPanelInfo.AutoScalingButton.HelpContext = 41731;
                                }
                                else
                                {
                                    yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                                    yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                                    yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                                    yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoEvm");

                                    yPanelInfo.YScaleRefValueButton.HelpContext = 41704;
                                    yPanelInfo.YScaleDivButton.HelpContext = 41713;
                                    yPanelInfo.YScaleRefPosButton.HelpContext = 41723;
                                    yPanelInfo.AutoScalingButton.HelpContext = 41731;
                                }
                                break;
                            case IqErrorQuadWindowTypeEnum.MagnitudeErrorTrace:
                                // The magnitude and phase error traces each have their own
                                // reference, division, position and auto-scale parameters and help
                                // numbers.
                                yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleRefMag");
                                yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleDivMag");
                                yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosMag");
                                yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoMag");

                                yPanelInfo.YScaleRefValueButton.HelpContext = 41702;
                                yPanelInfo.YScaleDivButton.HelpContext = 41711;
                                yPanelInfo.YScaleRefPosButton.HelpContext = 41721;
                                yPanelInfo.AutoScalingButton.HelpContext = 41729;
                                break;
                            case IqErrorQuadWindowTypeEnum.PhaseErrorTrace:
                                yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleRefPhase");
                                yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleDivPhase");
                                yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
                                yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoPhase");

                                yPanelInfo.YScaleRefValueButton.HelpContext = 41703;
                                yPanelInfo.YScaleDivButton.HelpContext = 41712;
                                yPanelInfo.YScaleRefPosButton.HelpContext = 41722;
                                yPanelInfo.AutoScalingButton.HelpContext = 41730;
                                break;
                        }
                    }
                    break;
                case ViewType.ChannelFrequencyResponse:
                    if (yPanelInfo != null)
                    {
                        switch (m_ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmpVsFreq:
                                // Amplitude versus frequency uses relative-amplitude parameters,
                                // while phase and group delay use plain double parameters.
                                yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefAmpVsFreq");
                                yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAmpVsFreq");
                                yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosAmpVsFreq");
                                yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoAmpVsFreq");

                                yPanelInfo.YScaleRefValueButton.HelpContext = 41705;
                                yPanelInfo.YScaleDivButton.HelpContext = 41714;
                                yPanelInfo.YScaleRefPosButton.HelpContext = 41724;
                                yPanelInfo.AutoScalingButton.HelpContext = 41732;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseVsFreq:
                                yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
                                yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq");
                                yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq");
                                yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoPhaseVsFreq");

                                yPanelInfo.YScaleRefValueButton.HelpContext = 41706;
                                yPanelInfo.YScaleDivButton.HelpContext = 41715;
                                yPanelInfo.YScaleRefPosButton.HelpContext = 41725;
                                yPanelInfo.AutoScalingButton.HelpContext = 41733;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelayVsFreq:
                                yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleRefGroupDelayVsFreq");
                                yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("YScaleDivGroupDelayVsFreq");
                                yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosGroupDelayVsFreq");
                                yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoGroupDelayVsFreq");
                                yPanelInfo.YScaleRefValueButton.HelpContext = 41707;
                                yPanelInfo.YScaleDivButton.HelpContext = 41716;
                                yPanelInfo.YScaleRefPosButton.HelpContext = 41726;
                                yPanelInfo.AutoScalingButton.HelpContext = 41734;
                                break;
                        }
                    }
                    break;
                case ViewType.ChannelImpulseResponse:
                    if (yPanelInfo != null)
                    {
                        // The impulse-response view type, including while the peak table is
                        // showing, binds the CIR amplitude-versus-time parameters.
                        yPanelInfo.YScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefCIRAmpVsTime");
                        yPanelInfo.YScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCIRAmpVsTime");
                        yPanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("YScaleRefPosCIRAmpVsTime");
                        yPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("YScaleAutoCIRAmpVsTime");

                        yPanelInfo.YScaleRefValueButton.HelpContext = 41708;
                        yPanelInfo.YScaleDivButton.HelpContext = 41717;
                        yPanelInfo.YScaleRefPosButton.HelpContext = 41727;
                        yPanelInfo.AutoScalingButton.HelpContext = 41735;
                    }
                    break;
            }
        }
        #endregion

        #region XScalePressed related
        /// <summary>
        /// Callback from the X-scale panels. It binds the reference value, division or width,
        /// reference position and auto-scale buttons to the x-axis parameters of the current view
        /// and focused window. Nothing is bound when the sender is not the expected panel type, or
        /// when the view has no x scale here.
        /// </summary>
        private void OnSpanPressed(object sender, System.EventArgs e)
        {
            XScalePanelInfo xPanelInfo = sender as XScalePanelInfo;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Quad:
                    if (xPanelInfo != null)
                    {
                        switch (m_QuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.EVMMerTrace:
                                // Quad-view x scales are integer parameters.
                                xPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IIntParameter>("XScaleRefEvm");
                                xPanelInfo.XScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IIntParameter>("XScaleDivEvm");
                                xPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
                                xPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
                                break;
                            case IqErrorQuadWindowTypeEnum.MagnitudeErrorTrace:
                                xPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IIntParameter>("XScaleRefMag");
                                xPanelInfo.XScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IIntParameter>("XScaleDivMag");
                                xPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("XScaleRefPosMag");
                                xPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("XScaleAutoMag");
                                break;
                            case IqErrorQuadWindowTypeEnum.PhaseErrorTrace:
                                xPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IIntParameter>("XScaleRefPhase");
                                xPanelInfo.XScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IIntParameter>("XScaleDivPhase");
                                xPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
                                xPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("XScaleAutoPhase");
                                break;
                        }
                    }
                    break;
                case ViewType.ChannelFrequencyResponse:
                    if (xPanelInfo != null)
                    {
                        switch (m_ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmpVsFreq:
                                // Amplitude and phase versus frequency use frequency parameters,
                                // while group delay uses double parameters.
                                xPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IFrequencyParameter>("XScaleRefAmpVsFreq");
                                xPanelInfo.XScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IFrequencyParameter>("XScaleDivAmpVsFreq");
                                xPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("XScaleRefPosAmpVsFreq");
                                xPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("XScaleAutoAmpVsFreq");
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseVsFreq:
                                xPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IFrequencyParameter>("XScaleRefPhaseVsFreq");
                                xPanelInfo.XScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IFrequencyParameter>("XScaleDivPhaseVsFreq");
                                xPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq");
                                xPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq");
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelayVsFreq:
                                xPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("XScaleRefGroupDelayVsFreq");
                                xPanelInfo.XScaleDivButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("XScaleDivGroupDelayVsFreq");
                                xPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("XScaleRefPosGroupDelayVsFreq");
                                xPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("XScaleAutoGroupDelayVsFreq");
                                break;
                        }
                    }
                    break;
                case ViewType.ChannelImpulseResponse:
                    // The impulse-response panel is an XScalePanelInfo_CIR with a width button in
                    // place of the division button, so the sender is cast to that type instead.
                    var xPanelInfoCIR = sender as XScalePanelInfo_CIR;
                    if (xPanelInfoCIR != null)
                    {
                        xPanelInfoCIR.XScaleRefValueButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("XScaleRefCIRAmpVsTime");
                        xPanelInfoCIR.XScaleWidthButton.SelectedDataParameter = m_Data.SafeGet<IDoubleParameter>("XScaleWidthCIRAmpVsTime");
                        xPanelInfoCIR.XScaleRefPosButton.SelectedEnumParameter = m_Data.SafeGet<IEnumParameter>("XScaleRefPosCIRAmpVsTime");
                        xPanelInfoCIR.AutoScalingButton.SelectedBooleanParameter = m_Data.SafeGet<IBooleanParameter>("XScaleAutoCIRAmpVsTime");
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Read-only access to the views built in CreateViews. These return null when the
        /// parameterless constructor was used.
        /// </summary>
        public IqMeasuredPolarView IqPolarView
        {
            get
            {
                return m_PolarView;
            }
        }

        public IqErrorQuadView QuadView
        {
            get
            {
                return m_QuadView;
            }
        }

        public ChannelFreqResponseView ChannelFreqResponseView
        {
            get
            {
                return m_ChannelFreqResponseView;
            }
        }

        public ChannelImpulseResponseView ChannelImpulseRespView
        {
            get
            {
                return m_ChannelImpulseRespView;
            }
        }

        public PeakTableView PeakTableView
        {
            get
            {
                return m_PeakTableView;
            }
        }
    }
}
