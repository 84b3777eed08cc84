/*
 * Builds the LAN soft panel for external LOs, offering three routes: branch to the manual address
 * panel, launch the connection expert tool through ConnectionExpertUtil, or scan for instruments
 * from its list. Scanning runs on a thread-pool thread through the measurement's multi-LO
 * controller. The scanning flag disables only the list-scan key while true, and that subscription
 * is live only between ConnectEvents and DisconnectEvents.
 */
using System;
using System.Threading;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using ApplicationCopyright;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MultiExtLOLanPanelInfo : SoftPanelInfo
    {
        private IBranchSoftKeyInfo m_EnterAddress;
        private IImmediateActionSoftKeyInfo m_RunExpert;
        private IImmediateActionSoftKeyInfo m_AddFromExpertList;
        private Keysight.SA.Data.IBooleanParameter m_ScanningExtLO;
        private MeasurementViewContainer m_MeasView;

        public MultiExtLOLanPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null)
            {
                // args[0] must be a NoiseFigureViewContainer or this cast throws. The view is
                // passed to the address panel and used on click.
                m_MeasView = (NoiseFigureViewContainer)args[0];
            }

            m_ScanningExtLO = dic.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.ScaningExtLO);

            CreateSoftKeys();
            AddKeys();


            this.Title = SoftpanelResources.LANTitle;
            this.HelpContext = 28061;
        }

        private void AddKeys()
        {
            this.Add(m_EnterAddress);
            this.Add(m_RunExpert);
            this.Add(m_AddFromExpertList);
        }

        private void CreateSoftKeys()
        {
            m_EnterAddress = SoftKeyInfoFactory.CreateInstance(m_EnterAddress);
            m_RunExpert = SoftKeyInfoFactory.CreateInstance(m_RunExpert);
            m_AddFromExpertList = SoftKeyInfoFactory.CreateInstance(m_AddFromExpertList);

            m_EnterAddress.Name = "m_EnterAddress";
            m_EnterAddress.ButtonStyle = BranchStyle.Small;
            m_EnterAddress.SetMultilineLabels(SoftpanelResources.EnterLanAddress);
            // The view reference is copied into the child panel's arguments here, so m_MeasView
            // must already be set when CreateSoftKeys runs.
            m_EnterAddress.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOLanAddressPanelInfo),
                                                                       new object[] { m_MeasView });
            m_EnterAddress.HelpContext = 28062;

            m_RunExpert.Name = "m_RunExpert";
            m_RunExpert.ButtonStyle = ImmediateActionStyle.Wide;
            m_RunExpert.SetMultilineLabels(SoftpanelResources.RunConnectionExpert);
            m_RunExpert.Click += OnRunExpertClicked;
            // Visibility is read from the license once, at construction. A later license change
            // does not show or hide the key on this panel instance.
            m_RunExpert.Visible = Agilent.SA.Utils.LicenseUtil.IsLaunchingProgramsAllowed;
            m_RunExpert.HelpContext = 28065;

            m_AddFromExpertList.Name = "m_AddFromExpertList";
            m_AddFromExpertList.ButtonStyle = ImmediateActionStyle.Wide;
            m_AddFromExpertList.SetMultilineLabels(SoftpanelResources.AddFromConnectionExpertList);
            m_AddFromExpertList.Click += OnAddFromExpertListClicked;
            m_AddFromExpertList.HelpContext = 28066;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_ScanningExtLO.AfterValueChanged += OnScanningValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_ScanningExtLO.AfterValueChanged -= OnScanningValueChanged;
        }

        #region Event handlers

        private void OnRunExpertClicked(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from the launch is caught and passed to AssertUtil.DebugAssert
                // with a false condition and the exception text, so no failure escapes the click
                // handler.
                ConnectionExpertUtil.RunConnectionExpert();
            }
            catch (Exception ex)
            {
                AssertUtil.DebugAssert("Noise Figure external LO control", false,
                    "Can not start Connection Expert", ex.ToString());
            }
        }

        private void OnAddFromExpertListClicked(object sender, System.EventArgs e)
        {
            // Sets the list-scan key state from the current flag before queueing. Later changes
            // come through the ConnectEvents subscription.
            this.OnScanningValueChanged(null, null);

            NoiseFigureMeasurement measurement = m_MeasView.Measurement as NoiseFigureMeasurement;

            if (measurement != null)
            {
                NoiseFigureMultiExtLOController controller = measurement.ExtLOController as NoiseFigureMultiExtLOController;

                if (controller != null)
                {
                    // Searches with DeviceSearchType.MatchingInstrumentLatestDriver on a pool
                    // thread. Nothing is queued when the measurement or controller is not the
                    // multi-LO type.
                    ThreadPool.QueueUserWorkItem(controller.ScanExtLO, DeviceSearchType.MatchingInstrumentLatestDriver);
                }
            }
        }

        private void OnScanningValueChanged(object sender, System.EventArgs e)
        {
            // Only this key follows the flag; the launch and address keys keep their state during
            // a scan.
            m_AddFromExpertList.KeyState = m_ScanningExtLO.Value ? SoftKeyStates.Disabled : SoftKeyStates.Enabled;
        }

        #endregion
    }
}
