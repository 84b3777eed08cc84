/*
 * Hosts the result views of a digital video EVM measurement and switches among them according to
 * an enumerated view-type parameter in the measurement's data dictionary. The constructor sets
 * things up in a fixed order: the data dictionary, the termination provider and the progress
 * dialog, then the parameter subscriptions and the measurement bar, then the default soft panel,
 * all nine views, and finally a marker UI handler. Parameter changes registered with
 * EventConnectionManager update the measurement bar text, the active view and the graticule.
 * DrawResults redraws only the active view under the measurement's SyncRoot lock and then clears
 * the shared IsResultsUpdated flag. The key handlers open soft panels and bind their scale buttons
 * to per-view, per-window parameters chosen by the current view type and window focus.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.OfdmaLte;
using Agilent.SA.GpsaEngine;
using System.Drawing;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Vsa.Misc;
using Agilent.SA.EXM;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{

    /// <summary>
    /// The empty DesignerCategory attribute stops the Windows Forms designer from treating this
    /// class as a designable component.
    /// </summary>
    [DesignerCategory("")]
    public class EVMDigitalVideoViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Measurement that owns this container; it is cast once in the constructor, so passing any
        /// other IMeasurement type throws InvalidCastException there.
        /// </summary>
        private EVMDigitalVideoMeasurement m_ParentMeas;
        /// <summary>
        /// Created here and handed to the parent measurement, so the container and the measurement
        /// refer to the same dialog instance.
        /// </summary>
        private AutoDetectProgress m_AutoDetectProgressDialog;
        /// <summary>
        /// The parent measurement's data dictionary; parameters are looked up from it by string
        /// name, so the names used here must match the ones the measurement registers. Some lookups
        /// use the base class's _dataDictionary instead.
        /// </summary>
        private IDataDictionary m_data = null;
        /// <summary>
        /// Docked at the top; this class writes cell F2 from Mod Format, cell A3 from the equalizer
        /// flag and cell E2 from Radio Std.
        /// </summary>
        private DigitalVideoCommonMeasBar m_MeasurementBar;
        /// <summary>
        /// Built over the same data dictionary and also assigned to the base TerminationProvider
        /// property.
        /// </summary>
        private DVBTerminationProvider m_soAppsTerminationProvider;
        private IBooleanParameter m_isPausing = null;
        /// <summary>
        /// Its Value selects the active view in SwitchView and DrawResults and the panel shown by
        /// the key handlers; its PreviousValue drives the auto-start resets in SwitchView.
        /// </summary>
        private IEnumParameter m_ViewType = null;
        /// <summary>
        /// EVM-specific graticule flag, kept equal to the system flag by UpdateGraticuleState.
        /// </summary>
        private IBooleanParameter m_GraticuleOn = null;
        /// <summary>
        /// System graticule flag; it is subscribed only when the lookup returns non-null.
        /// </summary>
        private IBooleanParameter m_SystemGraticuleOn = null;
        /// <summary>
        /// When this is null, cell F2 is blanked instead of labelled.
        /// </summary>
        private IEnumParameter m_ModFormat = null;
        /// <summary>
        /// Blind equalization flag; true shows "EQ" in cell A3, while false or a missing parameter
        /// leaves the cell empty.
        /// </summary>
        private IBooleanParameter m_EQState = null;
        /// <summary>
        /// Shown in cell E2 by DrawResults, prefixed by NameStringMeasBar.RadioStandard.
        /// </summary>
        private IEnumParameter m_radioStd = null;
        /// <summary>
        /// Handles the Marker and Peak Search keys; it is created last in the constructor because
        /// it takes this container and the measurement's marker data handler.
        /// </summary>
        private MarkerUIHandler m_markerUiHandler;
        
        //References to the views
        private IqMeasuredPolarView m_PolarView;
        private IQErrorQuadView m_IQErrorQuadView;
        private ChannelFreqResponseView m_FreqResponseView;
        private ChannelImpulseRespView m_ImpulseRespView;
        private TPSDecodingView m_TPSDecodingView;
        private MERvsTimeView m_MERvsTimeView;
        private BERResultView m_BERResultView;
        private DVBNumericResultView m_DVBNumericResultView;
        /// <summary>
        /// Shares the Impulse view type with the impulse response view and replaces it while
        /// PeakTableOn is true.
        /// </summary>
        private PeakTableView m_PeakTableView;

        public EVMDigitalVideoMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
        }

        /// <summary>
        /// Raised at the end of each DrawResults pass that reaches the view drawing, while the
        /// measurement's SyncRoot lock is still held, so subscribers run under that lock.
        /// </summary>
        public event EventHandler TraceRefreshed;

        //Constants
        private const string PolarViewName = "Polar View";
        /// <summary>
        /// These names are assigned in CreateViews; the other views get inline literal names there.
        /// </summary>
        private const string IQErrorQuadViewName = "IQ Error";
        private const string FreqResponseViewName = "Freq Response";

        /// <summary>
        /// This is here just to make the form designer happy.  It shouldnt be used.
        /// </summary>
        public EVMDigitalVideoViewContainer()
        {
            InitializeComponent();
        }

        //Initialization
        public EVMDigitalVideoViewContainer(IMeasurement theMeas, IApplicationView parentView): base(theMeas, parentView)
        {
            // The cast comes first because every later step reads m_ParentMeas.
            this.m_ParentMeas = ((EVMDigitalVideoMeasurement)theMeas);

            // The dictionary has to be fetched before the termination provider and
            // InitializeDataObjects are set up, since both read it.
            this.m_data = ((MeasurementBase)this.m_ParentMeas).DataDictionary;

            //Set up termination handling
            m_soAppsTerminationProvider = new DVBTerminationProvider(m_data);
            TerminationProvider = m_soAppsTerminationProvider;

            ///Auto detect progress dialog
            m_AutoDetectProgressDialog = new AutoDetectProgress(true);
            // The bar is reset before the measurement receives a reference to the dialog.
            m_AutoDetectProgressDialog.ResetProgressBar();

            m_ParentMeas.AutoDetectProgressDialog = m_AutoDetectProgressDialog;

            Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities m_OfdmaColorUtilities = new Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities();

            

            // InitializeComponent creates the components container before any child control is
            // added.
            InitializeComponent();

            // Order matters: InitializeDataObjects fills m_ModFormat and m_EQState, which
            // InitializeMBandAF reads. Swapped, both fields would still be null there, so cells F2
            // and A3 would be blank and their change events never subscribed.
            InitializeDataObjects();
            InitializeMBandAF();

            //Create the Softkeys
            CreateSoftPanels();

            SetupSoftPanelHelpContext();

            // Views are created after the measurement bar has joined Controls; CreateViews also
            // makes the polar view active and sets it as the default.
            CreateViews();

            m_markerUiHandler = new MarkerUIHandler(m_data, this, m_ParentMeas.MarkerDataHandler);                 
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);     
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the components container created in InitializeComponent, then defers
            // to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EVMDigitalvideoViewContainer";
        }

        #endregion

        //Initialize a Enum Parameter that is used in VSA Step to be able to switch views
        private void InitializeDataObjects()
        {
            // Each parameter is fetched by its dictionary key through SafeGet.
            m_ViewType = m_data.SafeGet<IEnumParameter>("DispViewType");
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");// EVM graticule
            m_SystemGraticuleOn = m_data.SafeGet<IBooleanParameter>("GraticuleState");// System graticule
            m_isPausing = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("m_isPausing");
            m_ModFormat = this.m_data.SafeGet<IEnumParameter>("Mod Format");
            m_EQState = this.m_data.SafeGet<IBooleanParameter>("BlindEqualizationFlag");
            m_radioStd = this.m_data.SafeGet<IEnumParameter>("Radio Std");
            //Connect the view change to the dictionary of EVM
            this.EventConnectionManager.Add(m_ViewType, this.ViewSwitch_ValueChanged);
            // Because this subscription is conditional, a missing GraticuleState parameter means
            // the EVM graticule is never synchronized.
            if (m_SystemGraticuleOn != null)
                EventConnectionManager.Add(m_SystemGraticuleOn, UpdateGraticuleState);
        }

        /// <summary>
        /// Rewrites cell F2 as "Mod Format: " followed by the enum value's ToString.
        /// InitializeMBandAF and Activate also call it directly to refresh the cell without a
        /// change event.
        /// </summary>
        public void OnModFormat_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued through ControlsHelper.SafeBeginInvoke with this control as the
            // target, rather than run inline on the thread that raised the change.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_ModFormat != null)//Use the parameter to set the value of measbar
                    m_MeasurementBar.CellF2 = "Mod Format: " + m_ModFormat.Value.ToString();//Mod Format
                else
                    m_MeasurementBar.CellF2 = string.Empty;
            });
        }

        /// <summary>
        /// Same pattern for cell A3: "EQ" when BlindEqualizationFlag is true, empty text when it is
        /// false or the parameter is missing.
        /// </summary>
        public void OnEQState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_EQState != null)//Use the parameter to set the value of measbar
                {
                    if (m_EQState.Value==true)
                        m_MeasurementBar.CellA3 = "EQ";
                    else
                        m_MeasurementBar.CellA3 = "";
                }
                else
                    m_MeasurementBar.CellA3 = string.Empty;
            });
        }

        //Measurement Bar Setup
        private void InitializeMBandAF()
        {
            // Created with a "DVB" label and five boolean options whose meaning is defined by
            // DigitalVideoCommonMeasBar.
            m_MeasurementBar = new DigitalVideoCommonMeasBar(m_ParentMeas, "DVB", true, false, true, false, true);
            
            this.m_MeasurementBar.BackColor = System.Drawing.SystemColors.Control;
            this.m_MeasurementBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_MeasurementBar.Location = new System.Drawing.Point(0, 0);
            this.m_MeasurementBar.Name = "DigitalVideoMeasBar";

            // Cell F2 is set immediately and then again through the queued handler, so the cell
            // has text before the queued update runs.
            if (m_ModFormat != null)//Add the Mod Format event
            {
                m_MeasurementBar.CellF2 = "Mod Format: " + m_ModFormat.Value.ToString();//Mod Format
                EventConnectionManager.Add(m_ModFormat, OnModFormat_ValueChanged);
                OnModFormat_ValueChanged(m_ModFormat, EventArgs.Empty);
            }
            else
            {
                m_MeasurementBar.CellF2 = string.Empty;
            }
            // Sets the initial A3 text; the block below subscribes to the flag and queues the same
            // update again.
            if (m_EQState != null)//Display the EQ
            {
                if (m_EQState.Value==true)
                    m_MeasurementBar.CellA3 = "EQ";//EQ
                else
                    m_MeasurementBar.CellA3 = "";
            }
            else
            {
                m_MeasurementBar.CellA3 = string.Empty;
            }
            if (m_EQState != null)//Add the EQ event
            {
                EventConnectionManager.Add(m_EQState, OnEQState_ValueChanged);
                OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
            }
            
            // The bar joins Controls, registers its own parameter events with the shared
            // EventConnectionManager, and is then published through the base MeasurementBar
            // property.
            Controls.Add(this.m_MeasurementBar);
            m_MeasurementBar.InitializeValueChangedEvents(EventConnectionManager);
            MeasurementBar = m_MeasurementBar;


            //Display CenterFrequency
            this.UpdateAssociations();
            // After UpdateAssociations, the active function starts on Center Frequency.
            this.ActiveFunction.SelectedObject = this.m_data.SafeGet<Keysight.SA.Data.IParameter>("Center Frequency");
        }

        protected override void Activate()
        {
            // Both bar cells are refreshed on every activation, so changes made while the
            // container was not active are shown.
            base.Activate();

            OnModFormat_ValueChanged(m_ModFormat, EventArgs.Empty);
            OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
        }

        //Remaining Init
        private void CreateSoftPanels()
        {
            // ProcessFrequencyKey opens this same panel type.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        //Panels
        private void SetupSoftPanelHelpContext()
        {
        }

        /// <summary>
        /// Creates nine views in a fixed order and registers each with AddView. All get the parent
        /// measurement, all but the polar view also get this container, and all but the peak table
        /// fill the client area.
        /// </summary>
        private void CreateViews()
        {
            //Create the views for the container
            m_PolarView = new IqMeasuredPolarView(m_ParentMeas);
            m_PolarView.ViewName = PolarViewName;
            m_PolarView.Dock = DockStyle.Fill;
            AddView(m_PolarView);

            m_IQErrorQuadView = new IQErrorQuadView(m_ParentMeas, this);
            m_IQErrorQuadView.ViewName = IQErrorQuadViewName;
            m_IQErrorQuadView.Dock = DockStyle.Fill;
            AddView(m_IQErrorQuadView);

            m_FreqResponseView = new ChannelFreqResponseView(m_ParentMeas, this);
            m_FreqResponseView.ViewName = FreqResponseViewName;
            m_FreqResponseView.Dock = DockStyle.Fill;
            AddView(m_FreqResponseView);

            m_ImpulseRespView = new ChannelImpulseRespView(m_ParentMeas, this);
            m_ImpulseRespView.ViewName = "Impulse Response";
            m_ImpulseRespView.Dock = DockStyle.Fill;
            AddView(m_ImpulseRespView);

            m_TPSDecodingView = new TPSDecodingView(m_ParentMeas, this);
            m_TPSDecodingView.ViewName = "TPS Decoding";
            m_TPSDecodingView.Dock = DockStyle.Fill;
            AddView(m_TPSDecodingView);

            m_MERvsTimeView = new MERvsTimeView(m_ParentMeas, this);
            m_MERvsTimeView.ViewName = "MER vs Time";
            m_MERvsTimeView.Dock = DockStyle.Fill;
            AddView(m_MERvsTimeView);

            m_BERResultView = new BERResultView(m_ParentMeas, this);
            m_BERResultView.ViewName = "BER Results";
            m_BERResultView.Dock = DockStyle.Fill;
            AddView(m_BERResultView);

            m_DVBNumericResultView = new DVBNumericResultView(m_ParentMeas, this);
            m_DVBNumericResultView.ViewName = "Numeric Results Summary";
            m_DVBNumericResultView.Dock = DockStyle.Fill;
            AddView(m_DVBNumericResultView);

            m_PeakTableView = new PeakTableView(m_ParentMeas, this);
            m_PeakTableView.ViewName = "Peak Table";
            AddView(m_PeakTableView);
            // PeakTableOn toggles between the impulse response and peak table views, but only
            // while the Impulse view type is selected; see PeakTableOnOffChanged.
            IBooleanParameter peakTableOn = base._dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            EventConnectionManager.Add(peakTableOn, PeakTableOnOffChanged);

            // Polar is both the initially active view and DefaultView, which matches the fallback
            // branch of SwitchView.
            ActiveView(m_PolarView);
            DefaultView = m_PolarView;
        }

        //Event handler when the EVM ViewType is changed
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // SwitchView is queued rather than called inline, so the view change runs through this
            // control's invoke path.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SwitchView();
            });
        }

        //Method to control the view switch.
        private void SwitchView()
        {
            //Indicate to the BERResultView and DVBNumericResultView that there is new data available to display
            IBooleanParameter isResultsUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
            // Setting IsResultsUpdated before the new view is activated lets the next DrawResults
            // pass redraw the polar, frequency response and impulse views, which draw only while
            // the flag is true, even if no new data has arrived. DrawResults clears the flag
            // again.
            isResultsUpdated.Value = true;

            //When switching to/from the BER or MER attributes auto BER/MER and the View Configuration: TPS Auto Detection
            //should be reset accordingly
            IBooleanParameter tpsAutoDetectorState = m_data.SafeGet<IBooleanParameter>("TPSAutoDetectorState");
            // The four flags form two pairs: TPSAutoDetectorState with DecodingStateAutoStart
            // serves TPS Decoding and BER Results, and MERvsTimeState with MERMonitorAutoStart
            // serves MER vs Time.
            IBooleanParameter decodingStateAutoStart = m_data.SafeGet<IBooleanParameter>("DecodingStateAutoStart");
            IBooleanParameter merVsTimeState = m_data.SafeGet<IBooleanParameter>("MERvsTimeState");
            IBooleanParameter merMonitorAutoStart = m_data.SafeGet<IBooleanParameter>("MERMonitorAutoStart");

            // Leaving the TPS/BER pair for any other view turns auto-started decoding off, while
            // moving between TPS Decoding and BER Results keeps it on. && binds tighter than ||,
            // so each clause is a (previous, new) pair. Example: previous BERResults and new Polar
            // matches the first clause, so both flags go false; previous BERResults and new
            // TPSDecoding matches neither clause.
            if (decodingStateAutoStart.Value == true)
            {
                if (((ViewType)m_ViewType.PreviousValue == ViewType.BERResults) && ((ViewType)m_ViewType.Value != ViewType.TPSDecoding) ||
                    ((ViewType)m_ViewType.PreviousValue == ViewType.TPSDecoding) && ((ViewType)m_ViewType.Value != ViewType.BERResults))
                {
                    tpsAutoDetectorState.Value = false;
                    decodingStateAutoStart.Value = false;
                }
            }

            // Any change away from MER vs Time stops an auto-started monitor. If both the previous
            // and the new value are MERvsTime, the MERvsTime case below turns the monitor back on.
            if (merMonitorAutoStart.Value == true)
            {
                if ((ViewType)m_ViewType.PreviousValue == ViewType.MERvsTime)
                {
                    merVsTimeState.Value = false;
                    merMonitorAutoStart.Value = false;
                }
            }

            // Each view type maps to one view; values without a case fall back to the polar view.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Polar:
                    ActiveView(m_PolarView);
                    break;
                case ViewType.IqError:
                    ActiveView(m_IQErrorQuadView);
                    break;
                case ViewType.FreqResponse:
                    ActiveView(m_FreqResponseView);
                    break;
                case ViewType.Impulse:
                    // While PeakTableOn is true, Impulse shows the peak table in place of the
                    // impulse response, and SwitchToViewHandler also queues adding its data
                    // display.
                    if (_dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn").Value == true)
                    {
                        SwitchToViewHandler(m_PeakTableView);
                        ActiveView(m_PeakTableView);
                    }
                    else
                    {
                        ActiveView(m_ImpulseRespView);
                    }
                    break;
                case ViewType.TPSDecoding:
                    // Entering TPS Decoding turns both TPS flags on if the detector is off, so the
                    // auto-start check above can turn them off again on leaving.
                    if (tpsAutoDetectorState.Value == false)
                    {
                        //Square off the States
                        tpsAutoDetectorState.Value = true;
                        decodingStateAutoStart.Value = true;
                    }
                        ActiveView(m_TPSDecodingView);
                    break;
                case ViewType.MERvsTime:
                    if (merVsTimeState.Value == false)
                    {
                        // Entering MER vs Time starts the monitor and marks it as auto-started;
                        // the check above uses that mark to stop it when the view is left.
                        merVsTimeState.Value = true;
                        merMonitorAutoStart.Value = true;
                    }
                    ActiveView(m_MERvsTimeView);
                    break;
                case ViewType.BERResults:
                    if (tpsAutoDetectorState.Value == false)
                    {
                        //Square off the States
                        tpsAutoDetectorState.Value = true;
                        // Same pairing as TPS Decoding, so moving from BER Results to TPS Decoding
                        // finds decoding already on.
                        decodingStateAutoStart.Value = true;
                    }
                    ActiveView(m_BERResultView);
                    break;
                case ViewType.DVBNumericResults:
                    ActiveView(m_DVBNumericResultView);
                    break;
                default:
                    ActiveView(m_PolarView);
                    break;
            }
        }
        
        /// <summary>
        /// A handler method that calls YScaling softpanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAmplitudePressed(object sender, EventArgs e)
        {
            // The sender is expected to be the Y-scale panel info; any other sender leaves
            // forPanel null and every branch does nothing. Each branch binds the reference value,
            // scale per division, reference position and auto scale buttons to the parameters of
            // the current view and window, and sets their help context ids.
            YScalePanelInfo forPanel = sender as YScalePanelInfo;
            // Polar, TPS Decoding, BER Results and Numeric Results have no case here, so nothing
            // is bound for them.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IqError:
                    if (null != forPanel)
                    {
                        // Only the IQ Error and Spectrum windows have Y-scale parameters; any
                        // other focus binds nothing.
                        switch (m_IQErrorQuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.IqError:
                                // IQ Error

                                if (((ScaleType)(m_data.SafeGet<IEnumParameter>("YScaleType").Value)).Equals(ScaleType.scale_inLog))
                                {                         
                                    forPanel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                                    forPanel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");                                   
                                }
                                else
                                {                         
                                    forPanel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                                    forPanel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                                }
                                forPanel.YScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr"));

                                forPanel.YScaleRefValueButton.HelpContext = 31103;
                                forPanel.YScaleDivButton.HelpContext = 31111;
                                forPanel.YScaleRefPosButton.HelpContext = 31121;
                                forPanel.AutoScalingButton.HelpContext = 31128;
                                break;
                            case IqErrorQuadWindowTypeEnum.Spectrum:
                                // The Spectrum window always uses the log spectrum set.
                                forPanel.YScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YRefValueLogSpectrum"));
                                forPanel.YScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum"));
                                forPanel.YScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("YRefPositionLogSpectrum"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("YAutoScalingLogSpectrum"));

                                forPanel.YScaleRefValueButton.HelpContext = 31104;
                                forPanel.YScaleDivButton.HelpContext = 31112;
                                forPanel.YScaleRefPosButton.HelpContext = 31122;
                                forPanel.AutoScalingButton.HelpContext = 31129;
                                break;
                        }
                    }
                    break;
                case ViewType.FreqResponse:
                    if (null != forPanel)
                    {
                        // Each of the three frequency-response windows has its own set: log
                        // amplitude, linear phase and linear group delay.
                        switch (m_FreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.Amplitude:                      
                                forPanel.YScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr"));
                                forPanel.YScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr"));
                                forPanel.YScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr"));

                                forPanel.YScaleRefValueButton.HelpContext = 31105;
                                forPanel.YScaleDivButton.HelpContext = 31113;
                                forPanel.YScaleRefPosButton.HelpContext = 31123;
                                forPanel.AutoScalingButton.HelpContext = 31130;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.Phase:
                                forPanel.YScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr"));
                                forPanel.YScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr"));
                                forPanel.YScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr"));

                                forPanel.YScaleRefValueButton.HelpContext = 31106;
                                forPanel.YScaleDivButton.HelpContext = 31114;
                                forPanel.YScaleRefPosButton.HelpContext = 31124;
                                forPanel.AutoScalingButton.HelpContext = 31131;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelay:
                                forPanel.YScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr"));
                                forPanel.YScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr"));
                                forPanel.YScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr"));

                                forPanel.YScaleRefValueButton.HelpContext = 31107;
                                forPanel.YScaleDivButton.HelpContext = 31115;
                                forPanel.YScaleRefPosButton.HelpContext = 31125;
                                forPanel.AutoScalingButton.HelpContext = 31132;
                                break;
                        }
                    }
                    break;
                case ViewType.Impulse:
                    if (null != forPanel)
                    {                        
                        // Impulse uses a single log amplitude-vs-time set, whatever the window
                        // focus and whether or not the peak table is shown.
                        forPanel.YScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime"));
                        forPanel.YScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime"));
                        forPanel.YScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime"));
                        forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime"));

                        forPanel.YScaleRefValueButton.HelpContext = 31108;
                        forPanel.YScaleDivButton.HelpContext = 31116;
                        forPanel.YScaleRefPosButton.HelpContext = 31126;
                        forPanel.AutoScalingButton.HelpContext = 31133;
                    }
                    break;
                case ViewType.MERvsTime:
                    if (null != forPanel)
                    {
                        // MER vs Time binds its own log MER-vs-time set.
                        forPanel.YScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime"));
                        forPanel.YScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime"));
                        forPanel.YScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime"));
                        forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime"));

                        forPanel.YScaleRefValueButton.HelpContext = 31218;
                        forPanel.YScaleDivButton.HelpContext = 31219;
                        forPanel.YScaleRefPosButton.HelpContext = 31221;
                        forPanel.AutoScalingButton.HelpContext = 31222;
                    }
                    break;                
            }
        }

        /// <summary>
        /// A handler method that calls XScaling softpanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSpanPressed(object sender, EventArgs e)
        {
            // X-axis counterpart of OnAmplitudePressed: a sender that is not an XScalePanelInfo
            // binds nothing. Otherwise the four X buttons are bound by view type and window focus,
            // and their help context ids are set.
            XScalePanelInfo forPanel = sender as XScalePanelInfo;
            switch ((ViewType)m_ViewType.Value)
            {
                
                case ViewType.IqError:
                    if (null != forPanel)
                    {
                        switch (m_IQErrorQuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.IqError:
                                // In subcarrier units the IQ Error window binds double parameters
                                // for value and division; otherwise it binds frequency parameters.
                                // Reference position and auto scaling stay on the
                                // MER-vs-subcarrier set either way.
                                if (((XScaleType)(m_data.SafeGet<IEnumParameter>("XScaleType").Value)).Equals(XScaleType.scale_inSubcarrier))
                                {                                    
                                    forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr"));
                                    forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr"));
                                }
                                else
                                {    
                                    forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq"));
                                    forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq"));                                    
                                }
                                forPanel.XScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr"));

                                forPanel.XScaleRefValueButton.HelpContext = 31173;
                                forPanel.XScaleDivButton.HelpContext = 31180;
                                forPanel.XScaleRefPosButton.HelpContext = 31187;
                                forPanel.AutoScalingButton.HelpContext = 31194;
                                break;
                            case IqErrorQuadWindowTypeEnum.Spectrum:
                                // The Spectrum window's X axis always binds frequency parameters.
                                forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IFrequencyParameter>("XRefValueSpectrum"));
                                forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IFrequencyParameter>("XScaleDivSpectrum"));                                
                                forPanel.XScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("XRefPositionSpectrum"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("XAutoScalingSpectrum"));

                                forPanel.XScaleRefValueButton.HelpContext = 31174;
                                forPanel.XScaleDivButton.HelpContext = 31181;
                                forPanel.XScaleRefPosButton.HelpContext = 31188;
                                forPanel.AutoScalingButton.HelpContext = 31195;
                                break;
                        }
                    }
                    break;
                case ViewType.FreqResponse:
                    if (null != forPanel)
                    {
                        // Frequency response has separate X sets for amplitude, phase and group
                        // delay, each in subcarrier terms.
                        switch (m_FreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.Amplitude:
                                forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr"));
                                forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr"));
                                forPanel.XScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr"));

                                forPanel.XScaleRefValueButton.HelpContext = 31175;
                                forPanel.XScaleDivButton.HelpContext = 31182;
                                forPanel.XScaleRefPosButton.HelpContext = 31189;
                                forPanel.AutoScalingButton.HelpContext = 31196;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.Phase:
                                forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr"));
                                forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr"));
                                forPanel.XScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr"));

                                forPanel.XScaleRefValueButton.HelpContext = 31176;
                                forPanel.XScaleDivButton.HelpContext = 31183;
                                forPanel.XScaleRefPosButton.HelpContext = 31190;
                                forPanel.AutoScalingButton.HelpContext = 31197;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelay:
                                forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr"));
                                forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr"));
                                forPanel.XScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr"));
                                forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr"));

                                forPanel.XScaleRefValueButton.HelpContext = 31177;
                                forPanel.XScaleDivButton.HelpContext = 31184;
                                forPanel.XScaleRefPosButton.HelpContext = 31191;
                                forPanel.AutoScalingButton.HelpContext = 31198;
                                break;
                        }
                    }
                    break;
                case ViewType.Impulse:
                   if (null != forPanel)
                    {
                        // The Impulse X axis is either time or distance, chosen by
                        // XScaleTypeForCirView. Reference position and auto scaling come from the
                        // error-vs-time set in both cases.
                        if (((XScaleTypeForCIR)(m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)).Equals(XScaleTypeForCIR.scale_inTime))
                        {
                            forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime"));
                            forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime"));
                        }
                        else
                        {
                            forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XRefValueErrVsDistance"));
                            forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsDistance"));
                        }     
                        forPanel.XScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime"));
                        forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime"));

                        forPanel.XScaleRefValueButton.HelpContext = 31178;
                        forPanel.XScaleDivButton.HelpContext = 31185;
                        forPanel.XScaleRefPosButton.HelpContext = 31192;
                        forPanel.AutoScalingButton.HelpContext = 31199;
                    }
                    break;
                case ViewType.MERvsTime:
                    if (null != forPanel)
                    {
                        // MER vs Time binds its own X set regardless of window focus.
                        forPanel.XScaleRefValueButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime"));
                        forPanel.XScaleDivButton.SelectedDataParameter = (m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime"));
                        forPanel.XScaleRefPosButton.SelectedEnumParameter = (m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime"));
                        forPanel.AutoScalingButton.SelectedBooleanParameter = (m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime"));

                        forPanel.XScaleRefValueButton.HelpContext = 31238;
                        forPanel.XScaleDivButton.HelpContext = 31239;
                        forPanel.XScaleRefPosButton.HelpContext = 31240;
                        forPanel.AutoScalingButton.HelpContext = 31241;
                    }
                    break;                
            }   
        }

                // Event handler for changes in PeakTableOn.
        private void PeakTableOnOffChanged(object sender, EventArgs e)
        {
            // Changes are ignored unless the Impulse view type is selected, so toggling
            // PeakTableOn elsewhere only takes effect when SwitchView next selects Impulse.
            if ((ViewType)m_ViewType.Value != ViewType.Impulse)
                return;
            IBooleanParameter peakTableOnValue =  _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            if(peakTableOnValue.Value)
            {
               SwitchToViewHandler(m_PeakTableView); 
               ActiveView(m_PeakTableView);
            }
            else
            {
                ActiveView(m_ImpulseRespView); 
            }
        }

        /// <summary>
        /// Queues SwitchToView for the given peak table through this control's invoke path.
        /// </summary>
        protected void SwitchToViewHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SwitchToView(candidateView);
            });
        }

        /// <summary>
        /// Queues SwitchFromViewOff, which does nothing in this class unless a derived class
        /// overrides it.
        /// </summary>
        protected void SwitchFromViewOffHandler(PeakTableView candidateView)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SwitchFromViewOff(candidateView);
            });
        }

        /// <summary>
        /// Adds the peak table's data display first, then makes it active with this container as
        /// the host.
        /// </summary>
        protected virtual void SwitchToView(PeakTableView candidateView)
        {
           candidateView.AddDataDisplay();
           candidateView.SetActiveView(this);
        }

        protected virtual void SwitchFromViewOff(PeakTableView candidateView)///do nothing
        {
        }

        /// <summary>
        /// Copies the system graticule state onto the EVM graticule flag each time the system flag
        /// changes.
        /// </summary>
        private void UpdateGraticuleState(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_GraticuleOn.Value = m_SystemGraticuleOn.Value;
            });
        }

        /// <summary>
        /// Refreshes the bar cells, then redraws only the active view and clears IsResultsUpdated
        /// under the measurement's SyncRoot lock. When m_ParentMeas is null, no view is drawn and
        /// TraceRefreshed is not raised.
        /// </summary>
        protected override void DrawResults()
        {
            if (m_ModFormat != null)//Refresh Mod format
                m_MeasurementBar.CellF2 = "Mod Format: " + m_ModFormat.Value.ToString();//Mod Format
            if (m_EQState != null)//Refresh EQ state
            {
                if (m_EQState.Value==true)
                    m_MeasurementBar.CellA3 = "EQ";//EQ
                else
                    m_MeasurementBar.CellA3 = "";
            }
            else
            {
                m_MeasurementBar.CellA3 = string.Empty;
            }
            // Cell E2 shows the radio standard, prefixed by NameStringMeasBar.RadioStandard, or is
            // cleared if Radio Std is missing.
            if (m_radioStd != null)
                m_MeasurementBar.CellE2 = NameStringMeasBar.RadioStandard + m_radioStd.Value.ToString();
            else
                m_MeasurementBar.CellE2 = string.Empty;
            if (m_ParentMeas != null)
            {
                // Drawing, the flag reset and the event run as one step with respect to other code
                // that locks the same SyncRoot.
                lock (m_ParentMeas.SyncRoot)
                {
                    // Indicate to the BERResultView and DVBNumericResultView that there is new data available to display
                    // Regardless of the active view in the measurement container, this parameter must be set back to false
                    // to ensure that views that are listening to this parameter are correctly refreshed once they are activated
                    IBooleanParameter isResultsUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
                    
                    //Based on the ViewType of the view, call the pertiant Views DrawResults method
                    switch ((ViewType)m_ViewType.Value)
                    {
                        // Views use the flag differently. Polar, frequency response and impulse
                        // draw only while it is true; IQ Error and TPS Decoding receive it as an
                        // argument; MER vs Time, BER Results and Numeric Results draw on every
                        // pass. View types without a case go to the polar branch.
                        case ViewType.Polar:
                        default:
                            if (isResultsUpdated.Value)
                                m_PolarView.DrawResults();
                            break;
                        case ViewType.IqError:
                            m_IQErrorQuadView.DrawResults(isResultsUpdated.Value);
                            break;
                        case ViewType.FreqResponse:
                            if(isResultsUpdated.Value)//refresh the DrawResults only when there is new data available
                              m_FreqResponseView.DrawResults();
                            break;
                        case ViewType.Impulse:
                            if (isResultsUpdated.Value)
                            {
                                // With the peak table on, the peak table draws and its paint
                                // handler is then called directly, with this container as sender
                                // and null event args.
                                if (_dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn").Value == false)
                                {
                                    m_ImpulseRespView.DrawResults();
                                }
                                else
                                {
                                    m_PeakTableView.DrawResults();
                                    m_PeakTableView.RefreshPaintHandler(this, null);
                                }
                            }
                            break;
                        case ViewType.TPSDecoding:
                            m_TPSDecodingView.DrawResults(isResultsUpdated.Value);
                            break;
                        case ViewType.MERvsTime:
                            m_MERvsTimeView.DrawResults();
                            break;
                        case ViewType.BERResults:                                
                            m_BERResultView.DrawResults();
                            break;
                        case ViewType.DVBNumericResults:
                            m_DVBNumericResultView.DrawResults();
                            break;
                    }

                    // Reset the IsResultsUpdated variable after the drawResults methods have been called
                    isResultsUpdated.Value = false;

                    // The handler is copied to a local before the null check, so a subscriber
                    // removed between the check and the call cannot cause a null invocation.
                    EventHandler traceRefreshed = TraceRefreshed;
                    if (traceRefreshed != null)
                    {
                        traceRefreshed(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// when the measurement is paused and this view goes out of focus, conduct release resources
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Base handling runs first; any change to not visible then releases view resources.
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Releases the resources of the polar, IQ Error, frequency response, impulse response and
        /// MER vs Time views; the view fields themselves are kept.
        /// </summary>
        private void ReleaseResources()
        {
            m_PolarView.ReleaseResources();
            m_IQErrorQuadView.ReleaseResources();
            m_FreqResponseView.ReleaseResources();
            m_ImpulseRespView.ReleaseResources();
            m_MERvsTimeView.ReleaseResources();
        }

        //Soft keys
        protected override void ProcessFrequencyKey()
        {
            // Always opens the DVB frequency panel, the same type set as DefaultPanel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        protected override void ProcessSpanKey()
        {
            // Every X-scale panel opened here uses this same title index.
            int titleIndex = 31171;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IqError:                                  
                    // The ErrVsSubcarrier and ErrVsSym windows get the empty X-scale panel, while
                    // IQ Error and Spectrum get the real panel wired to OnSpanPressed. Any other
                    // focus leaves the current panel unchanged.
                    switch (m_IQErrorQuadView.WindowFocus)
                    {
                        case IqErrorQuadWindowTypeEnum.ErrVsSubcarrier:
                        case IqErrorQuadWindowTypeEnum.ErrVsSym:
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), titleIndex));                                							    
                            break;
                        case IqErrorQuadWindowTypeEnum.IqError:
                        case IqErrorQuadWindowTypeEnum.Spectrum:
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new EventHandler(this.OnSpanPressed), titleIndex));
                            break;
                        default:
                            break;
                    }
                    break;
                case ViewType.FreqResponse:
                case ViewType.Impulse:                
                case ViewType.MERvsTime:
                    // These three view types always get the real X-scale panel; OnSpanPressed then
                    // chooses parameters by window focus.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new EventHandler(this.OnSpanPressed), titleIndex));
                    break;

                case ViewType.Polar:
                case ViewType.TPSDecoding:
                case ViewType.BERResults:                
                case ViewType.DVBNumericResults:                
                default:
                    // The remaining view types, including any without a case, get the empty
                    // X-scale panel.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), titleIndex));
                    break;
            }
        }

        /// <summary>
        /// dObjDataIndex ranges from 0 to 5 depending on view and window focus: IQ Error window 1,
        /// Spectrum 2, frequency-response Amplitude 3, Phase 4, Group Delay 5, and 0 in every other
        /// case. Example: FreqResponse with Phase focus yields 4, which goes last in the activation
        /// arguments.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            //YScale softpanel
            int titleIndex = 31101;
            
            int dObjDataIndex = 0;
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IqError:
                    switch (m_IQErrorQuadView.WindowFocus)
                    {
                        case IqErrorQuadWindowTypeEnum.ErrVsSubcarrier:
                        case IqErrorQuadWindowTypeEnum.ErrVsSym:
                            break;
                        case IqErrorQuadWindowTypeEnum.IqError:
                            // IQ Error
                            dObjDataIndex = 1;
                            break;
                        case IqErrorQuadWindowTypeEnum.Spectrum:
                            // Spectrum
                            dObjDataIndex = 2;
                            break;
                        default:
                            break;
                    }
                    break;
                case ViewType.FreqResponse:
                    switch (m_FreqResponseView.WindowFocus)
                    {
                        case ChannelFreqResponseWindowTypeEnum.Amplitude:                            
                            dObjDataIndex = 3;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.Phase:
                            dObjDataIndex = 4;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GroupDelay:                            
                            dObjDataIndex = 5;
                            break;
                        default:
                            break;
                    }
                    break;                
                case ViewType.Polar:
                    break;                
                case ViewType.Impulse:                    
                    break;
                case ViewType.TPSDecoding:                    
                    break;                
                case ViewType.BERResults:                    
                    break;   
                case ViewType.MERvsTime:
                    break;
                case ViewType.DVBNumericResults:                    
                    break;
                default: //do nothing
                    break;
            }

            // The panel receives, in this order, the OnAmplitudePressed handler, two null slots,
            // the title index and the data index.
            object[] YScaleTotalParams = {new EventHandler(this.OnAmplitudePressed), null, null, titleIndex, dObjDataIndex};
            switch ((ViewType)m_ViewType.Value)
            {                
                case ViewType.Polar:
                case ViewType.DVBNumericResults:
                case ViewType.IqError:
                case ViewType.FreqResponse:
                case ViewType.Impulse:
                case ViewType.MERvsTime:
                case ViewType.BERResults:
                    // Seven view types get the real Y-scale panel. OnAmplitudePressed binds
                    // buttons only for IQ Error, frequency response, impulse and MER vs Time.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), YScaleTotalParams));// titleIndex
                    break;
                
                case ViewType.TPSDecoding:
                default:
                    // TPS Decoding, and any view type without a case, gets the empty Y-scale
                    // panel.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty), titleIndex));
                    break;
            }
            // When the peak table is the current view, the real Y-scale panel is set again with
            // the same arguments, after whichever panel the switch above chose.
            if (this.CurrentView == this.m_PeakTableView)// for peak table view neither x nor y scale applicable, x softpanel for RBW
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), YScaleTotalParams)); 
            }             
        }

        protected override void ProcessBWKey()
        {
            // After the base handling, a blank panel titled with the bandwidth resource is shown.
            base.ProcessBWKey();

            SoftPanelActivationInfo info = new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, 31135);

            PanelBase.SetContext(info);
        }

        //View menu
        protected override void ProcessViewDisplayKey()
        {
            // The view/display panel receives this container as its activation argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EVMViewDisplayPanelInfo), this));
        }

        //Trace menu
        protected override void ProcessTraceKey()
        {
            // Only frequency response has a trace/detector panel, labelled "DVB-T/H" and given the
            // measurement; every other view type shows a blank trace/detector panel.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.FreqResponse:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), "DVB-T/H", m_ParentMeas));
                    break;
                default:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, 31200));
                    break;
            }
        }
        

        //Markers
        protected override void ProcessMarkerKey()
        {
            // Marker key handling is delegated entirely to the marker UI handler.
            m_markerUiHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            // The base handling runs first, then the marker handler's peak search.
            base.ProcessPeakSearchKey();
            m_markerUiHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            // Shows a blank panel titled with the marker-to resource.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 31147));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            // Shows a blank panel titled with the marker-function resource.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 31146));
        }

        //Measurement Setup
        protected override void ProcessMeasSetupKey()
        {
            // The measurement setup panel receives the parent measurement.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EVMMeasSetupPanelInfo), m_ParentMeas));
        }

        /// <summary>
        /// Trigger softpanel, opened with the data dictionary and an enabled flag
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true));
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel gets the base data dictionary and the name "m_isPausing", the same
            // key InitializeDataObjects reads, plus two numeric ids.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary, "m_isPausing", 3273, 3290));
        }

        protected override void ProcessNextWindowKey()
        {
            // After the base handling, the focused window of the IQ Error or frequency response
            // view is copied into WindowFocus_IQ or WindowFocus_FR. Other view types write
            // nothing.
            base.ProcessNextWindowKey();

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.IqError:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value = (IqErrorQuadWindowTypeEnum)m_IQErrorQuadView.WindowFocus;
                    break;
                case ViewType.FreqResponse:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_FR").Value = (ChannelFreqResponseWindowTypeEnum)m_FreqResponseView.WindowFocus;
                    break;
            }

            // If an X- or Y-scale panel, real or empty, is open, it is reopened through
            // ProcessAmplitudeKey or ProcessSpanKey so that its type and data index match the
            // newly focused window. Example: in IQ Error, moving focus from ErrVsSym to IqError
            // turns an empty X-scale panel into the real one wired to OnSpanPressed.
            CommonSoftPanel theSP = PanelBase.CurrentContext as CommonSoftPanel;
            if ((theSP != null) && (theSP.CurrentSoftPanelInfo != null) && ((theSP.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo))) || (theSP.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo_empty)))))
            {
                this.ProcessAmplitudeKey();
            }
            if ((theSP != null) && (theSP.CurrentSoftPanelInfo != null) && ((theSP.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo))) || (theSP.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo_empty)))))
            {
                this.ProcessSpanKey();
            }
        }

        /// <summary>
        /// This is a utility property to return the view type parameter
        /// </summary>
        public IEnumParameter ViewTypeValue
        {
            // Returns the same DispViewType parameter that SwitchView reacts to.
            get { return m_ViewType; }
        }

        /// <summary>
        /// These accessors return the views built in CreateViews; with the parameterless
        /// constructor CreateViews never runs, so they stay null.
        /// </summary>
        public IqMeasuredPolarView IqMeasuredPolarView
        {
            get { return m_PolarView; }
        }

        public IQErrorQuadView IQErrorQuadView
        {
            get { return m_IQErrorQuadView; }
        }

        public ChannelFreqResponseView ChannelFreqResponseView
        {
            get { return m_FreqResponseView; }
        }

        public ChannelImpulseRespView ChannelImpulseRespView
        {
            get { return m_ImpulseRespView; }
        }

        public TPSDecodingView TPSDecodingView
        {
            get { return m_TPSDecodingView; }
        }

        public MERvsTimeView MERvsTimeView
        {
            get { return m_MERvsTimeView; }
        }

        public BERResultView BERResultView
        {
            get { return m_BERResultView; }
        }

        public DVBNumericResultView DVBNumericResultView
        {
            get { return m_DVBNumericResultView; }
        }

        public PeakTableView PeakTableView
        {
            get { return m_PeakTableView; }
        }
    }
}
