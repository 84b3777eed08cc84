/*
 * Builds the GPIB soft panel for adding external LOs to a noise figure measurement. One key starts
 * a USB-and-GPIB scan on a thread-pool thread, and the other branches to an address-entry panel.
 * The scanning flag from the data dictionary disables the scan key while it is true. That tracking
 * is live only between ConnectEvents and DisconnectEvents.
 */
using System;
using System.Threading;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using ApplicationCopyright;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MultiExtLOGpibPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_ScanAndAdd;
        private IBranchSoftKeyInfo m_EnterAddress;
        private Keysight.SA.Data.IBooleanParameter m_ScanningExtLO;
        private MeasurementViewContainer m_MeasView;

        public MultiExtLOGpibPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null)
            {
                // args[0] must be a NoiseFigureViewContainer or this cast throws. The view is
                // later handed to the address panel and used to reach the measurement on click.
                m_MeasView = (NoiseFigureViewContainer)args[0];
            }

            m_ScanningExtLO = dic.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.ScaningExtLO);

            // CreateSoftKeys must run after m_MeasView is set, because the branch context copies
            // the view reference into its argument array when the key is built.
            CreateSoftKeys();
            AddKeys();

            this.Title = SoftpanelResources.GPIBTitle;
            this.HelpContext = 28056;
        }

        private void AddKeys()
        {
            this.Add(m_ScanAndAdd);
            this.Add(m_EnterAddress);
        }

        private void CreateSoftKeys()
        {
            m_ScanAndAdd = SoftKeyInfoFactory.CreateInstance(m_ScanAndAdd);
            m_EnterAddress = SoftKeyInfoFactory.CreateInstance(m_EnterAddress);

            m_ScanAndAdd.Name = "m_ScanAndAdd";
            m_ScanAndAdd.ButtonStyle = ImmediateActionStyle.Small;
            m_ScanAndAdd.SetMultilineLabels(SoftpanelResources.ScanAddGpibExtLO);
            m_ScanAndAdd.Click += OnScanAndAddClicked;
            m_ScanAndAdd.HelpContext = 28057;

            m_EnterAddress.Name = "m_EnterAddress";
            m_EnterAddress.ButtonStyle = BranchStyle.Small;
            m_EnterAddress.SetMultilineLabels(SoftpanelResources.EnterGpibAddress);
            m_EnterAddress.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOGpibAddressPanelInfo),
                                                                       new object[] { m_MeasView });
            m_EnterAddress.HelpContext = 28058;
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

        private void OnScanAndAddClicked(object sender, System.EventArgs e)
        {
            // Sets the key state from the flag's current value before the scan is queued. Later
            // flag changes arrive through the subscription made in ConnectEvents.
            this.OnScanningValueChanged(null, null);

            NoiseFigureMeasurement measurement = m_MeasView.Measurement as NoiseFigureMeasurement;

            if (measurement != null)
            {
                NoiseFigureMultiExtLOController controller = measurement.ExtLOController as NoiseFigureMultiExtLOController;

                if (controller != null)
                {
                    // The scan runs on a pool thread, so the click returns at once, and the search
                    // type is passed as the work item's state object. If the measurement or its
                    // controller is not the multi-LO type, nothing is queued.
                    ThreadPool.QueueUserWorkItem(controller.ScanExtLO, DeviceSearchType.USBandGPIB);
                }
            }
        }

        private void OnScanningValueChanged(object sender, System.EventArgs e)
        {
            // The scan key is disabled while the flag is true and enabled while it is false.
            m_ScanAndAdd.KeyState = m_ScanningExtLO.Value ? SoftKeyStates.Disabled : SoftKeyStates.Enabled;
        }

        #endregion
    }
}
