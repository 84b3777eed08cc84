/*
 * Builds the USB soft panel. Its single key queues a USB-only external LO scan through the
 * measurement's multi-LO controller on a thread-pool thread. The scanning flag disables that key
 * while true, tracked only between ConnectEvents and DisconnectEvents.
 */
using System;
using System.Threading;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using ApplicationCopyright;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MultiExtLOUsbPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_Add;
        private Keysight.SA.Data.IBooleanParameter m_ScanningExtLO;
        private MeasurementViewContainer m_MeasView;

        public MultiExtLOUsbPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null)
            {
                // args[0] must be a NoiseFigureViewContainer or this cast throws; the view is used
                // on click to reach the measurement.
                m_MeasView = (NoiseFigureViewContainer)args[0];
            }

            m_ScanningExtLO = dic.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.ScaningExtLO);

            CreateSoftKeys();
            AddKeys();

            this.Title = SoftpanelResources.USBTitle;
            this.HelpContext = 28054;
        }

        private void AddKeys()
        {
            this.Add(m_Add);
        }

        private void CreateSoftKeys()
        {
            m_Add = SoftKeyInfoFactory.CreateInstance(m_Add);

            m_Add.Name = "m_Add";
            m_Add.ButtonStyle = ImmediateActionStyle.Small;
            m_Add.SetMultilineLabels(SoftpanelResources.AddInstalledUsbExtLO);
            m_Add.HelpContext = 28055;
            m_Add.Click += OnAddClicked;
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

        private void OnAddClicked(object sender, System.EventArgs e)
        {
            // Sets the key state from the current scanning flag before queueing. Later changes
            // come through the ConnectEvents subscription.
            this.OnScanningValueChanged(null, null);

            NoiseFigureMeasurement measurement = m_MeasView.Measurement as NoiseFigureMeasurement;

            if (measurement != null)
            {
                NoiseFigureMultiExtLOController controller = measurement.ExtLOController as NoiseFigureMultiExtLOController;

                if (controller != null)
                {
                    // DeviceSearchType.USB is the work item's state object. Nothing is queued when
                    // the measurement or controller is not the multi-LO type.
                    ThreadPool.QueueUserWorkItem(controller.ScanExtLO, DeviceSearchType.USB);
                }
            }
        }

        private void OnScanningValueChanged(object sender, System.EventArgs e)
        {
            m_Add.KeyState = m_ScanningExtLO.Value ? SoftKeyStates.Disabled : SoftKeyStates.Enabled;
        }

        #endregion
    }
}
