/*
 * Hosts the ISDB-T EVM result display: a measurement bar plus eleven views, one active at a time,
 * chosen by the "DispViewType" enum parameter. State is shared through the measurement's data
 * dictionary, looked up by string key. Flags such as "IsResultsUpdated", "TMCCState",
 * "DecodingStateAutoStart" and "PeakTableOn" link view switching, decoding and drawing. Hardware
 * key overrides open soft panels matched to the active view and its focused window, and those
 * panels call back into OnAmplitudePressed or OnSpanPressed to bind scale buttons to per-window
 * parameters. DrawResults redraws only the active view under the measurement's SyncRoot lock.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.AlgorithmFramework;
using Agilent.SA.Graph.DrawEngine.Graphs;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.Graph.ISDBTUtilities;
using Agilent.SA.Graph.ISDBT.DdcUtilities;
using Agilent.SA.Graph.DrawEngine.PropertyEditor;
using Agilent.SA.Graph.DrawEngine.UserProperties;
using Agilent.SA.InstInterfaces;
using Agilent.Sa.System;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    using SystemColors = System.Drawing.SystemColors;
    /// <summary>
    /// Measurement view container for the ISDB-T EVM measurement. It builds the views and the
    /// measurement bar, switches views on parameter changes, maps hardware keys to soft panels and
    /// draws results when the base class calls DrawResults.
    /// </summary>
    [DesignerCategory("")]
    public class ISDBTEvmViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Component container created in InitializeComponent and disposed in Dispose when
        /// disposing is true.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Created and reset in the constructor, then handed to the parent measurement, which keeps
        /// its own reference through AutoDetectProgressDialog.
        /// </summary>
        private AutoDetectProgress m_AutoDetectProgressDialog;
        /// <summary>
        /// Set only by the two-argument constructor, so it stays null after the parameterless
        /// constructor. DrawResults checks for that before locking.
        /// </summary>
        private ISDBTEvmMeasurement m_ParentMeas;
        /// <summary>
        /// Filled by CreateGraphTables with the graphs of the containers passed to it; the
        /// constructor passes only the polar view.
        /// </summary>
        private DisplayBase[] m_Graphs;

        /// <summary>
        /// The parent measurement's data dictionary. Every parameter in this class is fetched from
        /// it by string key, so a key must match the name the measurement registered.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Hashtable stored under the "PlatformDatabase" key, fetched once at construction.
        /// </summary>
        private System.Collections.Hashtable m_Platform;

        /// <summary>
        /// Bar across the top of the container. CellA3 shows the equalization state and CellE2
        /// shows the radio standard; both are rewritten on every DrawResults.
        /// </summary>
        private DigitalVideoCommonMeasBar m_MeasurementBar;
        /// <summary>
        /// Assigned to the base TerminationProvider property in the constructor and built from the
        /// same data dictionary.
        /// </summary>
        protected DVBTerminationProvider m_soAppsTerminationProvider;
        private IBooleanParameter m_isPausing;

        // Parameters for masking part of measurment view
        private IEnumParameter m_ViewType;
        
        // Parameters for graticule
        protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// System-wide graticule switch. UpdateGraticuleState copies its value into m_GraticuleOn
        /// whenever it changes.
        /// </summary>
        protected IBooleanParameter m_SystemGraticuleOn;
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// Blind equalization flag. When it is true, CellA3 shows "EQ"; when it is false or the
        /// parameter is missing, CellA3 is blank. Every use checks it for null.
        /// </summary>
        private IBooleanParameter m_EQState;
        /// <summary>
        /// Radio standard enum. DrawResults appends its value to the RadioStandard label in CellE2,
        /// or blanks the cell when the parameter is missing.
        /// </summary>
        private IEnumParameter m_radioStd;
        private IBooleanParameter m_EnforceAtten;

        /// <summary>
        /// Handles the Marker and Peak Search keys. It is created last in the constructor, after
        /// the views exist, and uses the measurement's MarkerDataHandler.
        /// </summary>
        private MarkerUIHandler m_markerUIHandler;
        
        /// <summary>
        /// Raised after the results have been drawn.
        /// </summary>
        public event EventHandler TraceRefreshed;


        /// <summary>
        /// Each view below is created once in CreateViews, made active by SwitchView or
        /// PeakTableOnOffChanged, and redrawn by DrawResults when it is the current view type.
        /// </summary>
        private PolarView m_PolarView;
        private QuadView m_QuadView;
        private ChannelFreqResponseView m_FreqResponseView;
        private ChannelImpulseRespView m_ChanImpulseRespView;
        private SpectralFlatnessView m_SpecFlatView;
        private TMCCDecodingView m_TMCCDecodingView;
        private ACDecodingView m_ACDecodingView;
        private TmmConfigView m_TmmConfigView;
        private MERvsSegmentView m_MERvsSegmentView;
        private NumericResultView m_NumericResultView;
        private PeakTableView m_PeakTableView;


        /// <summary>
        /// Display names given to the first four views; the remaining views are named with string
        /// literals in CreateViews.
        /// </summary>
        const string PolarViewName = "Polar View";
        const string QuadViewName = "IQ Error";
        const string FreqResponseViewName = "Channel Frequency Response";
        const string ChanImpuleseRespViewName = "Channel Impulse Response";

        /// <summary>
        /// The thread reset object.
        /// </summary>
        protected ManualResetEvent m_reset;

        # region Downlink Signal Analysis parameter
        
       

        public ISDBTEvmMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
        }

        /// <summary>
        /// Parameterless constructor. It only sets up the component container, so no data objects,
        /// bar or views are created and the view fields stay null.
        /// </summary>
        public ISDBTEvmViewContainer()
        {
            InitializeComponent();
        }

        public ISDBTEvmViewContainer(IMeasurement theMeas, IApplicationView parentView) : base (theMeas, parentView)
        {
            // The cast throws InvalidCastException if the measurement is not an
            // ISDBTEvmMeasurement, so this container works only with that measurement type.
            m_ParentMeas = (ISDBTEvmMeasurement)theMeas;

            m_data = this.m_ParentMeas.DataDictionary;
            m_Platform = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            // The termination provider reads the same data dictionary and is registered with the
            // base class through TerminationProvider.
            m_soAppsTerminationProvider = new DVBTerminationProvider(m_data);
            TerminationProvider = m_soAppsTerminationProvider;

            // The dialog's progress bar is reset before the measurement receives it, so
            // auto-detection starts from an empty bar.
            m_AutoDetectProgressDialog = new AutoDetectProgress(true);
            m_AutoDetectProgressDialog.ResetProgressBar();
            m_ParentMeas.AutoDetectProgressDialog = m_AutoDetectProgressDialog;
            ISDBTColorUtilities temp = new ISDBTColorUtilities();
            OfdmaColorUtilities ofdmaTemp = new OfdmaColorUtilities();

            // Order matters here. Data objects must be fetched before InitializeMBandAF reads
            // m_EQState. Views must exist before CreateGraphTables reads the polar view's graphs,
            // and before the marker handler is given this container.
            InitializeComponent();
            InitializeDataObjects();
            InitializeMBandAF();
            CreateSoftPanels();
            this.SetupSoftPanelHelpContext();
            CreateViews();
            // Only the polar view's graphs go into m_Graphs.
            this.CreateGraphTables(new Agilent.SA.Measurements.IGraphContainer[] { m_PolarView });
            m_markerUIHandler = new MarkerUIHandler(m_data, this, this.m_ParentMeas.MarkerDataHandler);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
        }


        /// <summary>
        /// Disposes the component container only on explicit disposal, then lets the base class
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Creates the component container and scales the control by font.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ISDBTEvmViewContainer";
        }
        #region initialize Views

        /// <summary>
        /// Fetches by key every parameter this class keeps in a field. Later code reads m_ViewType
        /// without a null check, so a "DispViewType" entry must exist.
        /// </summary>
        private void InitializeDataObjects()
        {
            
            m_ViewType = m_data.SafeGet<IEnumParameter>("DispViewType");
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_SystemGraticuleOn = m_data.SafeGet<IBooleanParameter>("GraticuleState");

            m_isPausing = this.m_data.SafeGet<IBooleanParameter>("m_isPausing");
            m_EnforceAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_EQState = m_data.SafeGet<IBooleanParameter>("BlindEqualizationFlag");
            m_radioStd = m_data.SafeGet<IEnumParameter>("Radio Std");

            // Any change to the view type parameter goes through ViewSwitch_ValueChanged, which
            // posts SwitchView to the UI thread.
            EventConnectionManager.Add(m_ViewType, ViewSwitch_ValueChanged);

            // The graticule mirror is hooked up only when a system graticule parameter exists;
            // otherwise m_GraticuleOn is never updated from it.
            if (m_SystemGraticuleOn != null)
                EventConnectionManager.Add(m_SystemGraticuleOn, UpdateGraticuleState);
        }

        /// <summary>
        /// Can be raised off the UI thread, so the bar update is posted through SafeBeginInvoke.
        /// CellA3 becomes "EQ" when the flag is true and blank otherwise, including when the
        /// parameter is missing.
        /// </summary>
        public void OnEQState_ValueChanged(object sender, EventArgs e)
        {            
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_EQState != null)
                {
                    if (m_EQState.Value)
                        m_MeasurementBar.CellA3 = "EQ";
                    else
                        m_MeasurementBar.CellA3 = "";
                }
                else
                    m_MeasurementBar.CellA3 = String.Empty;
            });
        }

        /// <summary>
        /// Builds the measurement bar labelled "ISDB-T", docks it at the top, sets its first EQ
        /// state and registers it with the base class. The constructor calls this after
        /// InitializeDataObjects, because it needs m_EQState.
        /// </summary>
        private void InitializeMBandAF()
        {
            m_MeasurementBar = new DigitalVideoCommonMeasBar(m_ParentMeas, "ISDB-T", true, false, true, false, true);
            m_MeasurementBar.BackColor = SystemColors.Control; // windows SystemColors
            m_MeasurementBar.Dock = DockStyle.Top;
            m_MeasurementBar.Location = new Point(0, 0);
            // Sets CellA3 at once, so the bar is correct before the posted update from
            // OnEQState_ValueChanged below runs.
            if (m_EQState != null)
            {
                if (m_EQState.Value)
                    m_MeasurementBar.CellA3 = "EQ";
                else
                    m_MeasurementBar.CellA3 = "";
            }
            else
                m_MeasurementBar.CellA3 = String.Empty;
            // Subscribes to later equalization changes only when the flag parameter exists, and
            // calls the handler once.
            if (m_EQState != null)
            {
                this.EventConnectionManager.Add(m_EQState, OnEQState_ValueChanged);
                OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
            }
            
            Controls.Add(m_MeasurementBar);
            // The bar subscribes its own cells through this container's EventConnectionManager.
            this.m_MeasurementBar.InitializeValueChangedEvents(this.EventConnectionManager);
            MeasurementBar = m_MeasurementBar; // this is very imporant

            // to update associations, which is indirectly used by measurement bar to show soft key information on the screen
            this.UpdateAssociations();
            // The active function starts on the "Center Frequency" parameter.
            this.ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
     
        }

        /// <summary>
        /// Re-applies the EQ cell each time the container is activated, after the base activation
        /// has run.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();     

            OnEQState_ValueChanged(m_EQState, EventArgs.Empty);            
        }
       
        private void CreateSoftPanels()
        {
            // Frequency soft panel shown by default; the Frequency key opens the same panel type.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }
        private void SetupSoftPanelHelpContext()
        {
        }

        /// <summary>
        /// Builds all eleven views in the same way: constructed with the measurement and this
        /// container, named, docked to fill the container and registered with AddView. The peak
        /// table view is not docked.
        /// </summary>
        private void CreateViews()
        {
            m_PolarView = new PolarView(m_ParentMeas, this);
            m_PolarView.ViewName = PolarViewName;

            m_PolarView.Dock = DockStyle.Fill;
            AddView(m_PolarView);

            m_QuadView = new QuadView(m_ParentMeas, this);
            m_QuadView.ViewName = QuadViewName;
            m_QuadView.Dock = DockStyle.Fill;
            AddView(m_QuadView);

            m_FreqResponseView = new ChannelFreqResponseView(m_ParentMeas, this);
            m_FreqResponseView.ViewName = FreqResponseViewName;
            m_FreqResponseView.Dock = DockStyle.Fill;
            AddView(m_FreqResponseView);

            m_ChanImpulseRespView = new ChannelImpulseRespView(m_ParentMeas, this);
            m_ChanImpulseRespView.ViewName = ChanImpuleseRespViewName;
            m_ChanImpulseRespView.Dock = DockStyle.Fill;
            AddView(m_ChanImpulseRespView);

            m_SpecFlatView = new SpectralFlatnessView(m_ParentMeas, this);
            m_SpecFlatView.ViewName = "Spectral Flatness";
            m_SpecFlatView.Dock = DockStyle.Fill;
            AddView(m_SpecFlatView);

            m_TMCCDecodingView = new TMCCDecodingView(m_ParentMeas, this);
            m_TMCCDecodingView.ViewName = "TMCC Decoding";
            m_TMCCDecodingView.Dock = DockStyle.Fill;
            AddView(m_TMCCDecodingView);

            m_ACDecodingView = new ACDecodingView(m_ParentMeas, this);
            m_ACDecodingView.ViewName = "AC Decoding";
            m_ACDecodingView.Dock = DockStyle.Fill;
            AddView(m_ACDecodingView);

            m_TmmConfigView = new TmmConfigView(m_ParentMeas, this);
            m_TmmConfigView.ViewName = "Tmm Config";
            m_TmmConfigView.Dock = DockStyle.Fill;
            AddView(m_TmmConfigView);

            m_MERvsSegmentView = new MERvsSegmentView(m_ParentMeas, this);
            m_MERvsSegmentView.ViewName = "Segment MER";
            m_MERvsSegmentView.Dock = DockStyle.Fill;
            AddView(m_MERvsSegmentView);

            m_NumericResultView = new NumericResultView(m_ParentMeas, this);
            m_NumericResultView.ViewName = "Numeric Results Summary";
            m_NumericResultView.Dock = DockStyle.Fill;
            AddView(m_NumericResultView);

            // Shown in place of the impulse response view when the view type is ChannelImpulseResp
            // and "PeakTableOn" is true.
            m_PeakTableView = new PeakTableView(m_ParentMeas, this);
            m_PeakTableView.ViewName = "Peak Table";
            AddView(m_PeakTableView);

            IBooleanParameter m_PeakTableOn;
            // Read through the base class's _dataDictionary rather than m_data. Toggling the
            // parameter calls PeakTableOnOffChanged.
            m_PeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            // handle PeakTableOn state changes
            EventConnectionManager.Add(m_PeakTableOn, PeakTableOnOffChanged);

            // The polar view is active at start-up and is also the default view.
            ActiveView(m_PolarView);
            DefaultView = m_PolarView;
        }
#endregion
        #region Event handlers

        /// <summary>
        /// View type changes can be raised off the UI thread, so the switch is posted through
        /// SafeBeginInvoke.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SwitchView();
            });
        }

        private void SwitchView()
        {
            // Forces one redraw. DrawResults draws every view except IQ Error only while this flag
            // is true, so without it a newly selected view would stay empty until the next
            // acquisition set the flag.
            IBooleanParameter isUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
            isUpdated.Value = true;

            #region set decoding state to on only if it's configured to do so
            // Undoes decoding that this method turned on by itself. Example: TMCCState false, user
            // selects TMCC Decoding, so both TMCCState and the auto-start flag become true; on the
            // next switch PreviousValue is TMCCDecoding, so both are cleared again. Decoding the
            // user had enabled leaves the auto-start flag false and is not touched.
            IBooleanParameter TMCCState = m_data.SafeGet<IBooleanParameter>("TMCCState");
            IBooleanParameter m_dataDecodingStateAutoStart = m_data.SafeGet<IBooleanParameter>("DecodingStateAutoStart");
            // Going from TMCC Decoding to AC Decoding first clears both flags here, then the
            // ACDecoding case below finds TMCCState false and sets both again.
            if (m_dataDecodingStateAutoStart.Value)
            {
                if ((ViewType)m_ViewType.PreviousValue == ViewType.TMCCDecoding || (ViewType)m_ViewType.PreviousValue == ViewType.ACDecoding)
                {
                    TMCCState.Value = false;
                    m_dataDecodingStateAutoStart.Value = false;
                }
                
            }
            #endregion
            
            // Unknown view type values fall back to the polar view.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQPolar:
                    ActiveView(m_PolarView);
                    break;

                case ViewType.IQError:
                    ActiveView(m_QuadView);
                    break;
                    
                case ViewType.ChannelFreqResponse:
                    ActiveView(m_FreqResponseView);
                    break;

                // Picks between the peak table and the impulse response graph.
                // PeakTableOnOffChanged makes the same choice when the peak table switch changes
                // while this view type is selected.
                case ViewType.ChannelImpulseResp:
                    IBooleanParameter m_PeakTableOn;
                    m_PeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
                    if (m_PeakTableOn.Value)
                    {
                        // Posts AddDataDisplay and SetActiveView for the peak table through
                        // SafeBeginInvoke, then makes it the active view of this container.
                        SwitchToViewHandler(m_PeakTableView);
                        ActiveView(m_PeakTableView);
                    }
                    else
                    {        
                    ActiveView(m_ChanImpulseRespView);           
                    }
                    break;

                case ViewType.SpectralFlatness:
                    ActiveView(m_SpecFlatView);
                    break;


                // Both decoding views need TMCCState on. When this code turns it on, it also sets
                // the auto-start flag, so that leaving either decoding view turns decoding off
                // again.
                case ViewType.TMCCDecoding:
                    if (!TMCCState.Value)
                    {
                        TMCCState.Value = true;
                        m_dataDecodingStateAutoStart.Value = true;
                    }
                    ActiveView(m_TMCCDecodingView);
                    break;

                case ViewType.ACDecoding:
                    if (!TMCCState.Value)
                    {
                        TMCCState.Value = true;
                        m_dataDecodingStateAutoStart.Value = true;
                    }
                    ActiveView(m_ACDecodingView);
                    break;

                case ViewType.TmmConfig:
                    ActiveView(m_TmmConfigView);
                    break;

                case ViewType.MERvsSegment:
                    ActiveView(m_MERvsSegmentView);
                    break;

                case ViewType.NumericResult:
                    ActiveView(m_NumericResultView);
                    break;

                default:
                    ActiveView(m_PolarView);
                    break;
            }
        }


        /// <summary>
        /// Passed to YScalePanelInfo by ProcessAmplitudeKey, with the panel as sender. It binds the
        /// panel's reference value, scale per division, reference position and auto-scaling buttons
        /// to parameters chosen by the view type and focused window, and sets their help contexts.
        /// A sender of another type, or a view or window not listed, leaves the panel unchanged.
        /// </summary>
        private void OnAmplitudePressed( object sender, EventArgs e )
        {            
            YScalePanelInfo scalePanelInfo = sender as YScalePanelInfo;
            switch ( (ViewType)m_ViewType.Value )
            {
                // In IQ Error only the MER versus subcarrier window is bound. "YScaleType" chooses
                // logarithmic MER or linear EVM parameters for reference value and division.
                // Reference position and auto-scaling always use the logarithmic MER parameters.
                case ViewType.IQError:
                    if ( scalePanelInfo != null )
                    {
                        var windowType = m_QuadView.WindowFocus;
                        {
                            if ( windowType == QuadWindowTypeEnum.MERvsSC )
                            {
                                if ( ( (ScaleType)m_data.SafeGet<IEnumParameter>( "YScaleType" ).Value ).Equals( ScaleType.Logarithmic ) )
                                {
                                    scalePanelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YRefValueLogMERVsSubcarr" );
                                    scalePanelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YScaleDivLogMERVsSubcarr" );
                                }
                                else
                                {
                                    scalePanelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YRefValueLinEVMVsSubcarr" );
                                    scalePanelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YScaleDivLinEVMVsSubcarr" );
                                }
                                scalePanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "YRefPositionLogMERVsSubcarr" );
                                scalePanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "YAutoScalingLogMERVsSubcarr" );

                                scalePanelInfo.YScaleRefValueButton.HelpContext = 40303;
                                scalePanelInfo.YScaleDivButton.HelpContext = 40310;
                                scalePanelInfo.YScaleRefPosButton.HelpContext = 40318;
                                scalePanelInfo.AutoScalingButton.HelpContext = 40324;
                                break;
                            }
                        }
                    }
                    break;

                // Each frequency response window has its own set of amplitude, phase or group
                // delay parameters and help contexts. Any other focused window leaves the panel
                // unchanged.
                case ViewType.ChannelFreqResponse:
                    if ( scalePanelInfo != null )
                    {
                        switch ( m_FreqResponseView.WindowFocus )
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarr:
                                scalePanelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YRefValueLogAMPVsSubcarr" );
                                scalePanelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YScaleDivLogAMPVsSubcarr" );
                                scalePanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "YRefPositionLogAMPVsSubcarr" );
                                scalePanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "YAutoScalingLogAMPVsSubcarr" );

                                scalePanelInfo.YScaleRefValueButton.HelpContext = 40304;
                                scalePanelInfo.YScaleDivButton.HelpContext = 40311;
                                scalePanelInfo.YScaleRefPosButton.HelpContext = 40319;
                                scalePanelInfo.AutoScalingButton.HelpContext = 40325;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarr:
                                scalePanelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YRefValueLinPhaseVsSubcarr" );
                                scalePanelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YScaleDivLinPhaseVsSubcarr" );
                                scalePanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "YRefPositionLinPhaseVsSubcarr" );
                                scalePanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "YAutoScalingLinPhaseVsSubcarr" );

                                scalePanelInfo.YScaleRefValueButton.HelpContext = 40305;
                                scalePanelInfo.YScaleDivButton.HelpContext = 40312;
                                scalePanelInfo.YScaleRefPosButton.HelpContext = 40320;
                                scalePanelInfo.AutoScalingButton.HelpContext = 40326;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.GroupDelayVsSubcarr:
                                scalePanelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YRefValueLinGDVsSubcarr" );
                                scalePanelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YScaleDivLinGDVsSubcarr" );
                                scalePanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "YRefPositionLinGDVsSubcarr" );
                                scalePanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "YAutoScalingLinGDVsSubcarr" );

                                scalePanelInfo.YScaleRefValueButton.HelpContext = 40306;
                                scalePanelInfo.YScaleDivButton.HelpContext = 40313;
                                scalePanelInfo.YScaleRefPosButton.HelpContext = 40321;
                                scalePanelInfo.AutoScalingButton.HelpContext = 40327;
                                break;
                        }
                    }
                    break;

                // The impulse response view always binds the amplitude versus time parameters,
                // whatever window has focus.
                case ViewType.ChannelImpulseResp:
                    if ( scalePanelInfo != null )
                    {
                      

                            scalePanelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YRefValueLogAMPVsTime" );
                            scalePanelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YScaleDivLogAMPVsTime" );
                            scalePanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "YRefPositionLogAMPVsTime" );
                            scalePanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "YAutoScalingLogAMPVsTime" );

                            scalePanelInfo.YScaleRefValueButton.HelpContext = 40307;
                            scalePanelInfo.YScaleDivButton.HelpContext = 40314;
                            scalePanelInfo.YScaleRefPosButton.HelpContext = 40322;
                            scalePanelInfo.AutoScalingButton.HelpContext = 40328;
                        
                    }
                    break;

                // Only the amplitude window is bound. It uses the same parameters and help
                // contexts as the frequency response amplitude window, so scaling one view changes
                // the other.
                case ViewType.SpectralFlatness:
                    if ( scalePanelInfo != null )
                    {
                        var windowType = m_SpecFlatView.WindowFocus;
                        {
                            if ( windowType == SpectralFlatnessWindowTypeEnum.AmpVsSubcarr )
                            {
                                scalePanelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YRefValueLogAMPVsSubcarr" );
                                scalePanelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "YScaleDivLogAMPVsSubcarr" );
                                scalePanelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "YRefPositionLogAMPVsSubcarr" );
                                scalePanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "YAutoScalingLogAMPVsSubcarr" );

                                scalePanelInfo.YScaleRefValueButton.HelpContext = 40304;
                                scalePanelInfo.YScaleDivButton.HelpContext = 40311;
                                scalePanelInfo.YScaleRefPosButton.HelpContext = 40319;
                                scalePanelInfo.AutoScalingButton.HelpContext = 40325;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Method that displayus the Span menu keyd</summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">envent argument</param>
        private void OnSpanPressed( object sender, EventArgs e )
        {
            // Passed to XScalePanelInfo by ProcessSpanKey, with the panel as sender. It binds the
            // X-axis buttons in the same way OnAmplitudePressed binds the Y-axis buttons. A sender
            // of another type leaves the panel unchanged.
            XScalePanelInfo spanPanelInfo = sender as XScalePanelInfo;
            switch ( (ViewType)m_ViewType.Value )
            {
                case ViewType.IQError:
                    if ( spanPanelInfo != null )
                    {
                        var windowType = m_QuadView.WindowFocus;
                        {
                            if ( windowType == QuadWindowTypeEnum.MERvsSC )
                            {
                                // "XScaleType" chooses between subcarrier-index parameters
                                // (double) and frequency parameters for reference value and
                                // division. Reference position and auto-scaling stay on the
                                // subcarrier parameters in both cases.
                                if ( ( (XScaleType)m_data.SafeGet<IEnumParameter>( "XScaleType" ).Value ).Equals( XScaleType.Subcarrier ) )
                                {
                                    spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XRefValueMERVsSubcarr" );
                                    spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XScaleDivMERVsSubcarr" );
                                }
                                else
                                {
                                    spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>( "XRefValueMERVsFreq" );
                                    spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>( "XScaleDivMERVsFreq" );
                                }

                                spanPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "XRefPositionMERVsSubcarr" );
                                spanPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "XAutoScalingMERVsSubcarr" );
                                spanPanelInfo.XScaleRefValueButton.HelpContext = 40366;
                                spanPanelInfo.XScaleDivButton.HelpContext = 40372;
                                spanPanelInfo.XScaleRefPosButton.HelpContext = 40378;
                                spanPanelInfo.AutoScalingButton.HelpContext = 40384;
                                break;
                            }
                        }
                    }
                    break;

                case ViewType.ChannelFreqResponse:
                    if ( spanPanelInfo != null )
                    {
                        switch ( m_FreqResponseView.WindowFocus )
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarr:
                                spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XRefValueAmpVsSubcarr" );
                                spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XScaleDivAmpVsSubcarr" );
                                spanPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "XRefPositionAmpVsSubcarr" );
                                spanPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "XAutoScalingAmpVsSubcarr" );

                                spanPanelInfo.XScaleRefValueButton.HelpContext = 40367;
                                spanPanelInfo.XScaleDivButton.HelpContext = 40373;
                                spanPanelInfo.XScaleRefPosButton.HelpContext = 40379;
                                spanPanelInfo.AutoScalingButton.HelpContext = 40385;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarr:
                                spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XRefValuePhaseVsSubcarr" );
                                spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XScaleDivPhaseVsSubcarr" );
                                spanPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "XRefPositionPhaseVsSubcarr" );
                                spanPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "XAutoScalingPhaseVsSubcarr" );

                                spanPanelInfo.XScaleRefValueButton.HelpContext = 40368;
                                spanPanelInfo.XScaleDivButton.HelpContext = 40374;
                                spanPanelInfo.XScaleRefPosButton.HelpContext = 40380;
                                spanPanelInfo.AutoScalingButton.HelpContext = 40386;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.GroupDelayVsSubcarr:
                                spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XRefValueGDVsSubcarr" );
                                spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XScaleDivGDVsSubcarr" );
                                spanPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "XRefPositionGDVsSubcarr" );
                                spanPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "XAutoScalingGDVsSubcarr" );

                                spanPanelInfo.XScaleRefValueButton.HelpContext = 40369;
                                spanPanelInfo.XScaleDivButton.HelpContext = 40375;
                                spanPanelInfo.XScaleRefPosButton.HelpContext = 40381;
                                spanPanelInfo.AutoScalingButton.HelpContext = 40387;
                                break;
                        }
                    }
                    break;

                case ViewType.ChannelImpulseResp:
                    if ( spanPanelInfo != null )
                    {

                        // "XScaleTypeForCirView" chooses between time and distance parameters for
                        // reference value and division. Reference position, auto-scaling and help
                        // contexts are the time ones in both cases.
                        if (((XScaleTypeForCIR)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                        {
                                spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XRefValueAmpVsTime" );
                                spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XScaleDivAmpVsTime" );
                        }
                        else
                        {
                            spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                            spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                        }

                                spanPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "XRefPositionAmpVsTime" );
                                spanPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "XAutoScalingAmpVsTime" );

                                spanPanelInfo.XScaleRefValueButton.HelpContext = 40370;
                                spanPanelInfo.XScaleDivButton.HelpContext = 40376;
                                spanPanelInfo.XScaleRefPosButton.HelpContext = 40382;
                                spanPanelInfo.AutoScalingButton.HelpContext = 40388;
                        
                    }
                    break;

                // Shares X-axis parameters and help contexts with the frequency response amplitude
                // window, as the Y-axis binding does.
                case ViewType.SpectralFlatness:
                    if ( spanPanelInfo != null )
                    {
                        var windowType = m_SpecFlatView.WindowFocus;
                        {
                            if ( windowType == SpectralFlatnessWindowTypeEnum.AmpVsSubcarr )
                            {
                                spanPanelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XRefValueAmpVsSubcarr" );
                                spanPanelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>( "XScaleDivAmpVsSubcarr" );
                                spanPanelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>( "XRefPositionAmpVsSubcarr" );
                                spanPanelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>( "XAutoScalingAmpVsSubcarr" );

                                spanPanelInfo.XScaleRefValueButton.HelpContext = 40367;
                                spanPanelInfo.XScaleDivButton.HelpContext = 40373;
                                spanPanelInfo.XScaleRefPosButton.HelpContext = 40379;
                                spanPanelInfo.AutoScalingButton.HelpContext = 40385;
                            }
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Reacts to the peak table switch only while the impulse response view type is selected;
        /// for any other view type the change takes effect at the next SwitchView to that type.
        /// </summary>
        private void PeakTableOnOffChanged(object sender, EventArgs e)
        {
            if ((ViewType)m_ViewType.Value != ViewType.ChannelImpulseResp)
                return;
            IBooleanParameter m_PeakTableOn;
            m_PeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            if (m_PeakTableOn.Value)
            {
                SwitchToViewHandler(m_PeakTableView);
                this.ActiveView(m_PeakTableView);
            }
            else
            {   
                ActiveView(m_ChanImpulseRespView);            
            }
        }

        protected delegate void SwitchViewDelegate(PeakTableView candidateView);

        /// <summary>
        /// Posts SwitchToView to the UI thread through SafeBeginInvoke.
        /// </summary>
        protected void SwitchToViewHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SwitchToView(candidateView);
            });
        }

        /// <summary>
        /// Posts SwitchFromViewOff to the UI thread. That method has an empty body in this class.
        /// </summary>
        protected void SwitchFromViewOffHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SwitchFromViewOff(candidateView);
            });
        }

        /// <summary>
        /// Gives the peak table its data display and makes it the active view of this container.
        /// Overridable, so derived containers can change how the table is brought up.
        /// </summary>
        protected virtual void SwitchToView(PeakTableView candidateView)
        {
            candidateView.AddDataDisplay();
            candidateView.SetActiveView(this);
        }

        protected virtual void SwitchFromViewOff(PeakTableView candidateView)
        {
        }

        #endregion

        #region Softkey event handler

        /// <summary>
        /// Reads the pressed softkey's ButtonData as an int. With 1 the internal preamp is turned
        /// off; with 2 or 3 it is enabled and set to the low or high band. Any other number changes
        /// nothing. Both paths then return to the previous soft panel.
        /// </summary>
        private void PreampSwitchButton_Click(object sender, EventArgs e)
        {
              SoftKey soClicked = (SoftKey)sender;

            // And find out which button was clicked:
            int softkeyNumber = (int)soClicked.ButtonData;

            IBooleanParameter m_data_m_preampEnableState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter m_data_m_preampband = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            switch (softkeyNumber)
            {
                case 1: // Off
                    m_data_m_preampEnableState.Value = false;
                    break;
                case 2: // Low Band
                    m_data_m_preampEnableState.Value = true;
                    m_data_m_preampband.Value = PreampBand.LowBand;
                    break;
                case 3: // High Band
                    m_data_m_preampEnableState.Value = true;
                    m_data_m_preampband.Value = PreampBand.HighBand;
                    break;
                default:
                    break;
            }
            PanelBase.Previous();

        }

        /// <summary>
        /// Posts the copy of the system graticule state into the measurement's graticule parameter
        /// to the UI thread.
        /// </summary>
        private void UpdateGraticuleState(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_GraticuleOn.Value = m_SystemGraticuleOn.Value;
            });
        }
        #endregion

        #region Draw Result callback from measurement object

        /// <summary>
        /// Called by the base class when results are ready to draw. It refreshes the EQ and radio
        /// standard cells on every call, then redraws the active view and raises TraceRefreshed.
        /// </summary>
        protected override void DrawResults()
        {
            if (m_EQState != null)
            {
                if (m_EQState.Value)
                    m_MeasurementBar.CellA3 = "EQ";
                else
                    m_MeasurementBar.CellA3 = "";
            }
            else
                m_MeasurementBar.CellA3 = String.Empty;

            if (m_radioStd != null)
                m_MeasurementBar.CellE2 = NameStringMeasBar.RadioStandard + m_radioStd.Value.ToString();
            else
                m_MeasurementBar.CellE2 = String.Empty;


            // The parent measurement is copied to a local and null-checked. The draw holds its
            // SyncRoot lock, so other code locking the same object waits until drawing is done.
            ISDBTEvmMeasurement parentMeas = m_ParentMeas;
            if (parentMeas != null)
            {
                lock (parentMeas.SyncRoot)
                {
                    IBooleanParameter m_isResultsUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");

                    // The IQ error view is always redrawn
                    if ((ViewType)m_ViewType.Value == ViewType.IQError)
                    {
                        m_QuadView.DrawResults(true);
                    }
                    // Only update the UI when the results are updated
                    else if (m_isResultsUpdated.Value)
                    {
                        // Runs only after SwitchView or the acquisition has set the flag. Unlisted
                        // view types, and IQ Polar, draw the polar view.
                        switch ((ViewType)m_ViewType.Value)
                        {
                            case ViewType.IQPolar: // IQPolar view
                            default:
                                m_PolarView.DrawResults();
                                break;

                            case ViewType.ChannelFreqResponse:
                                m_FreqResponseView.DrawResults();
                                break;

                            // Draws whichever of the peak table or impulse response graph is shown
                            // for the current "PeakTableOn" value. The peak table is also
                            // repainted right away, with null event arguments.
                            case ViewType.ChannelImpulseResp:
                                if (!_dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn").Value)
                                    m_ChanImpulseRespView.DrawResults();
                                else
                                {
                                    m_PeakTableView.DrawResults();
                                    m_PeakTableView.RefreshPaintHandler(this, null);
                                }
                                break;

                            case ViewType.SpectralFlatness:
                                m_SpecFlatView.DrawResults();
                                break;

                            case ViewType.TMCCDecoding:
                                m_TMCCDecodingView.DrawResults();
                                break;

                            case ViewType.ACDecoding:
                                m_ACDecodingView.DrawResults();
                                break;

                            case ViewType.TmmConfig:
                                m_TmmConfigView.DrawResults();
                                break;

                            case ViewType.MERvsSegment:
                                m_MERvsSegmentView.DrawResults();
                                break;

                            case ViewType.NumericResult:
                                m_NumericResultView.DrawResults();
                                break;
                        }
                    }

                    // reset the IsResultsUpdated. It will be set to true in the acquisition thread when new results is available

                    m_isResultsUpdated.Value = false;

                    // Raised on every call, even when nothing was redrawn. Handlers run while the
                    // SyncRoot lock is still held.
                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the graph tables.
        /// </summary>
        /// <param name="views">The views.</param>
        private void CreateGraphTables( IGraphContainer[] views )
        {
            // Concatenates the Graphs of every container into m_Graphs, in order. An empty input
            // array gives an empty table. ToArray throws InvalidCastException if any graph is not
            // a DisplayBase.
            ArrayList graphList = new ArrayList();
            for ( int i = 0; i < views.Length; i++ )
            {
                graphList.AddRange( views[i].Graphs );
            }
            m_Graphs = (DisplayBase[])graphList.ToArray( typeof( DisplayBase ) );
        }

        #endregion

        #region ProcessKeys

        /// <summary>
        /// Method is called when the Frequency key is pressed
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Opens the frequency panel, the same type that CreateSoftPanels sets as the default
            // panel.
            this.PanelBase.SetContext( new SoftPanelActivationInfo( typeof( DVBFreqPanelInfo ) ) );
        }

        /// <summary>
        /// Opens an X-scale panel suited to the active view and focused window. Full panels are
        /// given OnSpanPressed to bind their buttons, while empty panels receive only the help
        /// context base. In IQ Error, and in Spectral Flatness, a focused window not listed leaves
        /// the current panel unchanged.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            int helpContextBase = 40364;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    {
                        var windowType = m_QuadView.WindowFocus;
                        if ( windowType == QuadWindowTypeEnum.MERvsSC )
                        {
                            this.PanelBase.SetContext( new SoftPanelActivationInfo( typeof( XScalePanelInfo ), new object[] {
                            new EventHandler( OnSpanPressed ),
                            helpContextBase } ) );
                        }
                        else if (windowType == QuadWindowTypeEnum.SpectrumMask ||
                                 windowType == QuadWindowTypeEnum.CPE ||
                                 windowType == QuadWindowTypeEnum.TFErrorIQ)
                        {
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), new object[] { helpContextBase }));
                        }

                        break;
                    }

                case ViewType.ChannelFreqResponse:
                    this.PanelBase.SetContext( new SoftPanelActivationInfo( typeof( XScalePanelInfo ), new object[] {
                    new EventHandler( OnSpanPressed ),
                    helpContextBase } ) );
                    break;

                case ViewType.ChannelImpulseResp:
                    this.PanelBase.SetContext( new SoftPanelActivationInfo( typeof( XScalePanelInfo ), new object[] {
                    new EventHandler( OnSpanPressed ),
                    helpContextBase } ) );
                    break;

                case ViewType.SpectralFlatness:
                    switch ( m_SpecFlatView.WindowFocus )
                    {
                        case SpectralFlatnessWindowTypeEnum.AmpVsSubcarr:
                            this.PanelBase.SetContext( new SoftPanelActivationInfo( typeof( XScalePanelInfo ), new object[] {
                            new EventHandler( OnSpanPressed ),
                            helpContextBase } ) );
                            break;
                        case SpectralFlatnessWindowTypeEnum.ModErrorRatio:
                            this.PanelBase.SetContext( new SoftPanelActivationInfo( typeof( XScalePanelInfo_empty ), new object[] {
                            helpContextBase } ) );
                            break;
                    }
                    break;

                default:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), new object[] { helpContextBase }));
                    break;
            }

        }

        /// <summary>
        /// Works in two passes. The first works out a trace index: IQ Error MER window 1, frequency
        /// response amplitude 3, phase 4 and group delay 5, spectral flatness amplitude 6, and 0
        /// otherwise. The second picks a full or empty Y-scale panel and hands the full one the
        /// index, the help context base and OnAmplitudePressed.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            int helpContextBase = 40301;
            int currentTrace = 0;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    var windowType = m_QuadView.WindowFocus;
                    if (windowType == QuadWindowTypeEnum.MERvsSC)
                        currentTrace = 1;
                    else if (windowType == QuadWindowTypeEnum.SpectrumMask ||
                             windowType == QuadWindowTypeEnum.CPE ||
                             windowType == QuadWindowTypeEnum.TFErrorIQ
                        )
                    {
                        break;
                    }
                    break;
                case ViewType.ChannelFreqResponse:
                    switch (m_FreqResponseView.WindowFocus)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarr:
                            currentTrace = 3;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarr:
                            currentTrace = 4;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GroupDelayVsSubcarr:
                            currentTrace = 5;
                            break;
                    }
                    break;

                case ViewType.SpectralFlatness:
                    var specFlatWindowType = m_SpecFlatView.WindowFocus;
                    if (specFlatWindowType == SpectralFlatnessWindowTypeEnum.AmpVsSubcarr)
                        currentTrace = 6;
                    break;
                case ViewType.ChannelImpulseResp:
                    break;
                case ViewType.IQPolar:
                    break;
                case ViewType.MERvsSegment:
                    break;
                default:
                    break;
            }

            // Argument array shared by every full Y-scale panel opened below. Its order (handler,
            // help context base, trace index) is what the panel receives.
            object[] vs = new object[]{ new EventHandler( OnAmplitudePressed ),
                                               helpContextBase,
                                               currentTrace };
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    var windowType = m_QuadView.WindowFocus;
                    {
                        // MER, CPE and time-frequency error windows get the full Y-scale panel,
                        // and the spectrum mask window gets the empty one. Any other focused
                        // window leaves the current panel unchanged.
                        switch (windowType)
                        {
                            case QuadWindowTypeEnum.MERvsSC:
                            case QuadWindowTypeEnum.CPE:
                            case QuadWindowTypeEnum.TFErrorIQ:
                                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), vs));
                                break;
                            case QuadWindowTypeEnum.SpectrumMask:
                                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty), new object[] { helpContextBase }));
                                break;
                        }
                        break;
                    }
                case ViewType.IQPolar:
                case ViewType.ChannelFreqResponse:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), vs));
                    break;
                case ViewType.ChannelImpulseResp:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), vs));
                    break;
                case ViewType.SpectralFlatness:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), vs));
                    break;
                case ViewType.NumericResult:
                case ViewType.MERvsSegment:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), vs));
                    break;



                case ViewType.TMCCDecoding:
                case ViewType.ACDecoding:
                case ViewType.TmmConfig:
                default:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty), new object[] { helpContextBase }));
                    break;
            }
            // When the peak table is the current view, a full Y-scale panel is set after the
            // choice made above and replaces it.
            if (CurrentView == m_PeakTableView)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), vs));
            }
        }

        /// <summary>
        /// Runs the base handling first, then shows a blank panel titled with the bandwidth
        /// resource.
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.BandWidth, 40330 }));
        }

        protected override void ProcessViewDisplayKey()
        {
            // The view/display panel receives this container.
            this.PanelBase.SetContext( new SoftPanelActivationInfo( typeof( EVMViewDisplayPanelInfo ), new object[] { this } ) );
        }

        /// <summary>
        /// Only the frequency response view gets a trace detector panel, which receives "ISDB" and
        /// the measurement. Every other view type, including unlisted ones, gets a blank panel.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                case ViewType.ChannelImpulseResp:
                case ViewType.IQPolar:
                case ViewType.MERvsSegment:
                case ViewType.TmmConfig:
                default:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.TraceDetector, 40389 }));
                    break;
                case ViewType.ChannelFreqResponse:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), new object[] { "ISDB", m_ParentMeas }));
                    break;
            }        
        }

        protected override void ProcessMarkerKey()
        {
            m_markerUIHandler.MarkerHKeyPressed();
        }

        /// <summary>
        /// The base handling runs before the marker handler's peak search.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
            m_markerUIHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            this.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.MarkerTo,
                40342 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            this.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.MarkerFunction,
                40341 }));
        }

        protected override void ProcessTriggerKey()
        {
            this.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                typeof(TriggerPanelInfoEx),
                new object[]
                    {
                        m_data,
                        true
                    })
                );
        }

        /// <summary>
        /// handles the Sweep Key
        /// </summary>
        protected override void ProcessSweepKey()
        {
            // The sweep panel receives the data dictionary and the key "m_isPausing", the same
            // entry stored in m_isPausing, along with two fixed numbers.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new object[] { _dataDictionary, "m_isPausing", 
                3273, 3290 }));
        }

        /// <summary>
        /// After the base handling, stores the focused window of the IQ Error, frequency response
        /// or spectral flatness view in its "WindowFocus_" parameter. If a Y-scale or X-scale panel
        /// is open, it then re-runs the matching key handler so the panel follows the newly focused
        /// window.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IQError:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value = m_QuadView.WindowFocus;
                    break;
                case ViewType.ChannelFreqResponse:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_FR").Value = m_FreqResponseView.WindowFocus;
                    break;
                case ViewType.SpectralFlatness:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_SF").Value = m_SpecFlatView.WindowFocus;
                    break;
            }

            // Example: the Span panel is open on the frequency response amplitude window and focus
            // moves to the phase window, so ProcessSpanKey opens the panel again with
            // OnSpanPressed. When no soft panel context is active, nothing is re-opened.
            var softPanelInfo = PanelBase.CurrentContext as Agilent.SA.AppCommon.CommonSoftPanel;
            if (softPanelInfo != null && softPanelInfo.CurrentSoftPanelInfo != null)
            {
                if (softPanelInfo.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo)) ||
                    softPanelInfo.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo_empty)))
                {
                    ProcessAmplitudeKey();
                }
            }
            if (softPanelInfo != null && softPanelInfo.CurrentSoftPanelInfo != null)
            {
                if (softPanelInfo.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo)) ||
                    softPanelInfo.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo_empty)))
                {
                    ProcessSpanKey();
                }
            }
        }

        protected override void ProcessMeasSetupKey()
        {
            // The measurement setup panel receives the parent measurement.
            this.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                typeof(EVMMeasSetupPanelInfo), new object[] { m_ParentMeas }));
        }
        #endregion

        #region public properties

        /// <summary>
        /// Exposes the "DispViewType" parameter; setting its value goes through SwitchView like any
        /// other change.
        /// </summary>
        public IEnumParameter ViewTypeValue
        {
            get { return m_ViewType; }
        }

        /// <summary>
        /// These getters return the view instances built in CreateViews, so they are null after the
        /// parameterless constructor.
        /// </summary>
        public PolarView IqPolarView
        {
            get { return m_PolarView; }
        }

        public QuadView IQErrorQuadView
        {
            get { return m_QuadView; }
        }

        public ChannelFreqResponseView ChannelFreqResponseView
        {
            get { return m_FreqResponseView; }
        }

        public ChannelImpulseRespView ChannelImpulseRespView
        {
            get { return m_ChanImpulseRespView; }
        }

        public SpectralFlatnessView SpecFlatView
        {
            get { return m_SpecFlatView; }
        }

        public TMCCDecodingView TMCCDecodingView
        {
            get { return m_TMCCDecodingView; }
        }

        public NumericResultView NumericResultView
        {
            get { return m_NumericResultView; }
        }

        public PeakTableView PeakTableView
        {
            get { return m_PeakTableView; }
        }

        #endregion

        #endregion
    }
}
