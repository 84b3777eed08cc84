using System;
using System.Threading;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using ApplicationCopyright;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MultiExtLOLanAddressPanelInfo : SoftPanelInfo
    {
        private Keysight.SA.Data.IStringParameter m_LanAddress;
        private Keysight.SA.Data.IBooleanParameter m_ScanningExtLO;
        private IActiveFunctionSoftKeyInfo m_Address;
        private IImmediateActionSoftKeyInfo m_Add;
        private MeasurementViewContainer m_MeasView;

        public MultiExtLOLanAddressPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null)
            {
                // args[0] must be a NoiseFigureViewContainer or this cast throws; the view is used
                // on click to reach the measurement.
                m_MeasView = (NoiseFigureViewContainer)args[0];
            }

            // Must precede CreateSoftKeys, which binds m_Address to m_LanAddress as its selected
            // parameter.
            InitParameters();

            CreateSoftKeys();
            AddKeys();


            this.Title = SoftpanelResources.LanAddressTitle;
            this.ActiveFunction = m_Address;
            this.HelpContext = 28062;
        }

        private void InitParameters()
        {
            m_LanAddress = _dataDictionary.SafeGet<Keysight.SA.Data.IStringParameter>(NameStrings.NoiseFigureExtLOLanAddress);
            m_ScanningExtLO = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.ScaningExtLO);
        }

        private void AddKeys()
        {
            this.Add(m_Address);
            this.Add(m_Add);
        }

        private void CreateSoftKeys()
        {
            m_Address = SoftKeyInfoFactory.CreateInstance(m_Address);
            m_Add = SoftKeyInfoFactory.CreateInstance(m_Add);

            m_Address.Name = "m_Address";
            m_Address.ButtonStyle = ActiveFunctionStyle.Small;
            m_Address.SetMultilineLabels(SoftpanelResources.IpAddress);
            m_Address.SelectedDataParameter = m_LanAddress;
            m_Address.HelpContext = 28063;

            m_Add.Name = "m_Add";
            m_Add.ButtonStyle = ImmediateActionStyle.Normal;
            m_Add.SetMultilineLabels(SoftpanelResources.Add);
            m_Add.Click += OnAddClicked;
            m_Add.HelpContext = 28064;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_ScanningExtLO.AfterValueChanged += OnScanningValueChanged;
            m_LanAddress.AfterValueChanged += OnLanAddressChanged;

            // Runs the handler once by hand so the supplemental text and Add's enabled state match
            // the current address as soon as the panel connects, not only after the next edit.
            OnLanAddressChanged(null, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_LanAddress.AfterValueChanged -= OnLanAddressChanged;
            m_ScanningExtLO.AfterValueChanged -= OnScanningValueChanged;
        }

        #region Event handlers

        private void OnAddClicked(object sender, System.EventArgs e)
        {
            // Sets Add's key state from the current scanning flag before the scan is queued. Later
            // flag changes arrive through the ConnectEvents subscription.
            this.OnScanningValueChanged(null, null);

            NoiseFigureMeasurement measurement = m_MeasView.Measurement as NoiseFigureMeasurement;

            // An address value A gives "TCPIP0::A::INSTR". The string is built before the type
            // checks, so it goes unused when the measurement or controller is not the multi-LO
            // type.
            String resourceString = "TCPIP0::" + m_LanAddress.Value + "::INSTR";

            if (measurement != null)
            {
                NoiseFigureMultiExtLOController controller = measurement.ExtLOController as NoiseFigureMultiExtLOController;

                if (controller != null)
                {
                    // The resource string is the work item's state object, and the scan runs on a
                    // pool thread so the click handler returns at once.
                    ThreadPool.QueueUserWorkItem(controller.ScanExtLO, resourceString);
                }
            }
        }

        private void OnLanAddressChanged(object sender, System.EventArgs e)
        {
            m_Address.SupplementalText = m_LanAddress.Value;
            m_Add.Enabled = (m_LanAddress.Value == "0.0.0.0") ? false : true;
        }

        private void OnScanningValueChanged(object sender, System.EventArgs e)
        {
            m_Add.KeyState = m_ScanningExtLO.Value ? SoftKeyStates.Disabled : SoftKeyStates.Enabled;
        }

        #endregion
    }
}
