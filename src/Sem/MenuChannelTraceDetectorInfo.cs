/*
 * Extends the trace type panel with two detector keys, one for the carrier channel and one for
 * offsets. Each key is bound to its own boolean state parameter and branches to the shared
 * DetectorPanelInfo type. The constructor creates the keys, binds them, then caches the two sync
 * handlers. ConnectEvents and DisconnectEvents add and remove those handlers on the
 * ChannelDetector and OffsetDetector AfterValueChanged events. On connect and on each change, the
 * handlers turn the current DetectorMode into readback text. When a detector panel opens, its
 * activation callback renames it and rebinds it to the matching parameters.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.MAC;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using DetectorMode = Agilent.SA.MAC.PhysicsEnums.DetectorMode;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// MenuChannelTraceDetectorInfo softpanel
    /// </summary>
    public class MenuChannelTraceDetectorInfo : TraceTypePanelInfo
    {
        /// <summary>
        /// Created in InitializeComponent; BindData and the sync handlers write to these keys, so
        /// InitializeComponent must run before either.
        /// </summary>
        private IAutoOneOfNSoftKeyInfo m_CarrierDetectorButton;
        private IAutoOneOfNSoftKeyInfo m_OffsetDetectorButton;

        /// <summary>
        /// Assigned in SubscribeEvents; ConnectEvents and DisconnectEvents add and remove these
        /// same delegates.
        /// </summary>
        private EventHandler m_SyncWithChannelDetectorEventHandler;
        private EventHandler m_SyncWithOffsetDetectorEventHandler;

        public MenuChannelTraceDetectorInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // InitializeComponent comes first because BindData sets properties on the keys it
            // creates.
            InitializeComponent();
            BindData();
            SubscribeEvents();
        }

        private void BindData()
        {
            IBooleanParameter channelDetectorState = _dataDictionary.SafeGet<IBooleanParameter>("ChannelDetectorState");
            IBooleanParameter offsetDetectorState = _dataDictionary.SafeGet<IBooleanParameter>("OffsetDetectorState");

            m_CarrierDetectorButton.SelectedBooleanParameter = channelDetectorState;
            // Both keys branch to the same DetectorPanelInfo type; the callback passed with each
            // decides which parameters, names and help IDs that panel gets.
            m_CarrierDetectorButton.BranchContext = new SoftPanelActivationInfo(typeof(DetectorPanelInfo),
                new EventHandler(OnChanDetectorPanelActive));

            m_OffsetDetectorButton.SelectedBooleanParameter = offsetDetectorState;
            m_OffsetDetectorButton.BranchContext = new SoftPanelActivationInfo(typeof(DetectorPanelInfo),
                new EventHandler(OnOffsetDetectorPanelActive));
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Both lookups are dereferenced without null checks, so both enum parameters must
            // exist in the dictionary.
            IEnumParameter chanDet = _dataDictionary.SafeGet<IEnumParameter>("ChannelDetector");
            IEnumParameter offsetDet = _dataDictionary.SafeGet<IEnumParameter>("OffsetDetector");

            chanDet.AfterValueChanged += m_SyncWithChannelDetectorEventHandler;
            offsetDet.AfterValueChanged += m_SyncWithOffsetDetectorEventHandler;

            //Now call the updates
            SyncWithChannelDetector(this, EventArgs.Empty);
            // The events fire only on later changes, so these direct calls set the readbacks from
            // the current values when the panel connects.
            SyncWithOffsetDetector(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // The same two parameters are fetched again so the handlers are removed from the
            // events they were added to.
            IEnumParameter chanDet = _dataDictionary.SafeGet<IEnumParameter>("ChannelDetector");
            IEnumParameter offsetDet = _dataDictionary.SafeGet<IEnumParameter>("OffsetDetector");

            chanDet.AfterValueChanged -= m_SyncWithChannelDetectorEventHandler;
            offsetDet.AfterValueChanged -= m_SyncWithOffsetDetectorEventHandler;
        }

        private void SubscribeEvents()
        {
            // Method group conversions to EventHandler, matching the signature of
            // AfterValueChanged.
            m_SyncWithChannelDetectorEventHandler = SyncWithChannelDetector;
            m_SyncWithOffsetDetectorEventHandler =  SyncWithOffsetDetector;
        }

        #region All Softkeys
        public IAutoOneOfNSoftKeyInfo CarrierDetectorButton
        {
            get { return m_CarrierDetectorButton; }
        }

        public IAutoOneOfNSoftKeyInfo OffsetDetectorButton
        {
            get { return m_OffsetDetectorButton; }
        }
        /// <summary>
        /// Creates both keys at positions 5 and 6 with fixed default readbacks, which the sync
        /// methods overwrite on ConnectEvents. It also gives the four inherited trace keys help ID
        /// 9039.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CarrierDetectorButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_CarrierDetectorButton);
            this.m_OffsetDetectorButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_OffsetDetectorButton);
            // 
            // m_CarrierDetectorButton
            // 
            this.m_CarrierDetectorButton.HelpContext = 9042;
            this.m_CarrierDetectorButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ChanDetector);
            this.m_CarrierDetectorButton.Name = "m_CarrierDetectorButton";
            this.m_CarrierDetectorButton.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.exNormal;
            this.m_CarrierDetectorButton.Position = 5;
            // 
            // m_OffsetDetectorButton
            // 
            this.m_OffsetDetectorButton.HelpContext = 9041;
            this.m_OffsetDetectorButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.OffsetDetector);
            this.m_OffsetDetectorButton.Name = "m_OffsetDetectorButton";
            this.m_OffsetDetectorButton.Position = 6;
            this.m_OffsetDetectorButton.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.exPeak;
            // 
            // MenuChannelTraceDetectorInfo
            // 
            this.Add(this.m_CarrierDetectorButton);
            this.Add(this.m_OffsetDetectorButton);
            this.HelpContext = 9060;
            this.Name = "MenuChannelTraceDetectorInfo";
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceDetTitle;

            this.ClearWriteInfo.HelpContext = 9039;
            this.AverageInfo.HelpContext = 9039;
            this.MaxHoldInfo.HelpContext = 9039;
            this.MinHoldInfo.HelpContext = 9039;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Handle the channel detector panel activation event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void OnChanDetectorPanelActive(object sender, EventArgs ea)
        {
            // Only a DetectorPanelInfo sender is configured; any other sender is ignored.
            DetectorPanelInfo appSoftPanel = sender as DetectorPanelInfo;
            if (appSoftPanel != null)
            {
                //set the name for this panel
                appSoftPanel.Name = "MenuChannelDetector";
                appSoftPanel.Title = ResourceCatalog.SoftpanelResources.ChanDetectorTitle;

                //Reset the ButtonData (in case it is reused for another panel)
                appSoftPanel.NormalKeyInfo.ButtonData = DetectorMode.NormalSubSweep;
                appSoftPanel.AverageKeyInfo.ButtonData = DetectorMode.Avg;
                appSoftPanel.PeakKeyInfo.ButtonData = DetectorMode.PosPeak;
                appSoftPanel.SampleKeyInfo.ButtonData = DetectorMode.Sample;
                appSoftPanel.NegPeakKeyInfo.ButtonData = DetectorMode.NegPeak;

                //Set the keys to contain the parameters of this measurement
                appSoftPanel.BindParameter("ChannelDetector", "ChannelDetectorState");
                // The channel detector gets its own pair of help IDs; the offset handler passes a
                // different pair.
                appSoftPanel.BindHelpContext(9008,
                                                9076);
                appSoftPanel.HelpContext = 9042;
            }
        }

        /// <summary>
        /// Mirrors the channel handler with offset names, title, parameters and help IDs. The
        /// ButtonData reset matters because the same panel type serves both keys.
        /// </summary>
        private void OnOffsetDetectorPanelActive(object sender, EventArgs ea)
        {
            DetectorPanelInfo appSoftPanel = sender as DetectorPanelInfo;
            if (appSoftPanel != null)
            {
                //set the name for this panel
                appSoftPanel.Name = "OffsetDetectorPanel";
                appSoftPanel.Title = ResourceCatalog.SoftpanelResources.OffsetDetectorTitle;

                //Reset the ButtonData (in case it is reused for another panel)
                appSoftPanel.NormalKeyInfo.ButtonData = DetectorMode.NormalSubSweep;
                appSoftPanel.AverageKeyInfo.ButtonData = DetectorMode.Avg;
                appSoftPanel.PeakKeyInfo.ButtonData = DetectorMode.PosPeak;
                appSoftPanel.SampleKeyInfo.ButtonData = DetectorMode.Sample;
                appSoftPanel.NegPeakKeyInfo.ButtonData = DetectorMode.NegPeak;

                //Set the keys to contain the parameters of this measurement
                appSoftPanel.BindParameter("OffsetDetector", "OffsetDetectorState");
                appSoftPanel.BindHelpContext(9075,
                                             9077);
                appSoftPanel.HelpContext = 9041;
            }
        }

        /// <summary>
        /// Maps the current ChannelDetector value to the carrier key's readback. A value outside
        /// the five cases leaves the previous readback in place. Sender and args are ignored, so
        /// the method works as an event handler and as a direct call.
        /// </summary>
        private void SyncWithChannelDetector(object sender, EventArgs e)
        {
            IEnumParameter chanDetParam = _dataDictionary.SafeGet<IEnumParameter>("ChannelDetector");
            // For example, a value of DetectorMode.PosPeak sets the readback to DetectorPeak.
            switch ((DetectorMode) chanDetParam.Value)
            {
                case DetectorMode.NormalSubSweep:
                    m_CarrierDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorNormal;
                    break;
                case DetectorMode.Avg:
                    m_CarrierDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorAverage;
                    break;
                case DetectorMode.PosPeak:
                    m_CarrierDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorPeak;
                    break;
                case DetectorMode.Sample:
                    m_CarrierDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorSample;
                    break;
                case DetectorMode.NegPeak:
                    m_CarrierDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorNegativePeak;
                    break;
            }
        }

        /// <summary>
        /// Same mapping as SyncWithChannelDetector, reading OffsetDetector and writing the offset
        /// key's readback.
        /// </summary>
        private void SyncWithOffsetDetector(object sender, EventArgs e)
        {
            IEnumParameter offsetDetParam = _dataDictionary.SafeGet<IEnumParameter>("OffsetDetector");
            switch ((DetectorMode) offsetDetParam.Value)
            {
                case DetectorMode.NormalSubSweep:
                    m_OffsetDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorNormal;
                    break;
                case DetectorMode.Avg:
                    m_OffsetDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorAverage;
                    break;
                case DetectorMode.PosPeak:
                    m_OffsetDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorPeak;
                    break;
                case DetectorMode.Sample:
                    m_OffsetDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorSample;
                    break;
                case DetectorMode.NegPeak:
                    m_OffsetDetectorButton.Readback1 =
                        ResourceCatalog.SoftpanelResources.DetectorNegativePeak;
                    break;
            }
        }
        #endregion
    }
}
