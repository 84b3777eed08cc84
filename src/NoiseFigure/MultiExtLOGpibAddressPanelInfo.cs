/*
 * Builds the panel where a GPIB address is entered and an external LO at that address is added by
 * scanning. The address key edits the address string parameter and is made the active function.
 * Pressing Add formats a VISA resource name from the address and queues the controller's scan on a
 * thread pool thread. The Add key's pressed state follows the scanning parameter through its
 * change event.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MultiExtLOGpibAddressPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_Address;
        private IImmediateActionSoftKeyInfo m_Add;
        private MeasurementViewContainer m_MeasView;
        private IStringParameter m_GpibAddress;
        private IBooleanParameter m_ScanningExtLO;

        public MultiExtLOGpibAddressPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null)
            {
                m_MeasView = (NoiseFigureViewContainer)args[0];
            }
            // Parameters are read first because CreatesSoftKeys binds the address key to
            // m_GpibAddress.
            this.InitParameters();
            this.CreatesSoftKeys();
            this.AddKeys();

            this.Title = Application.ResourceCatalog.SoftpanelResources.GpibAddressTitle;
            // Makes the address key the active function, so input goes to the GPIB address when
            // the panel opens.
            this.ActiveFunction = this.m_Address;
            this.HelpContext = 28058;
        }

        private void InitParameters()
        {
            this.m_GpibAddress = this._dataDictionary.SafeGet<IStringParameter>(NameStrings.NoiseFigureExtLOGpibAddress);
            m_ScanningExtLO = this._dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ScaningExtLO);

        }
        private void AddKeys()
        {
            this.Add(this.m_Address);
            this.Add(this.m_Add);
        }


        private void CreatesSoftKeys()
        {

            this.m_Address = SoftKeyInfoFactory.CreateInstance(this.m_Address);
            this.m_Add = SoftKeyInfoFactory.CreateInstance(this.m_Add);            

            //m_Address
            m_Address.Name = "m_Address";
            m_Address.ButtonStyle = ActiveFunctionStyle.Function;

            m_Address.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.GPIB);

            //register to address param
            m_Address.SelectedDataParameter = m_GpibAddress;


            m_Address.HelpContext = 28059;

            //m_Add
            m_Add.Name = "m_Add";
            m_Add.ButtonStyle = ImmediateActionStyle.Function;

            m_Add.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.Add);

            m_Add.Click += new EventHandler(OnAddClicked);
            m_Add.HelpContext = 28060;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_ScanningExtLO.AfterValueChanged += new EventHandler(OnScanningValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_ScanningExtLO.AfterValueChanged -= new EventHandler(OnScanningValueChanged);
        }

        /// <summary>
        /// Syncs the Add key to the current scanning value before queuing a new scan. No scan is
        /// queued unless the measurement is a NoiseFigureMeasurement with a
        /// NoiseFigureMultiExtLOController.
        /// </summary>
        private void OnAddClicked(object sender, EventArgs e)
        {
            //If there is active scanning, Add key is diabled
            OnScanningValueChanged(null, null);

            var meas = m_MeasView.Measurement as NoiseFigure.NoiseFigureMeasurement;
            // Wraps the address text as a VISA GPIB resource name on board 1; an address of 19
            // gives "GPIB1::19::INSTR". The text is inserted exactly as entered.
            string address = "GPIB1::" + m_GpibAddress.Value + "::INSTR";   //update parameters            
            if (meas != null)
            {
                var ctrl = meas.ExtLOController as NoiseFigureMultiExtLOController;
                if (ctrl != null)
                {
                    // ScanExtLO receives the resource name as its state argument and runs on a
                    // thread pool thread.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ctrl.ScanExtLO), address);
                }
            }            
        }

        /// <summary>
        /// Sets the key to Pressed while scanning is true and to Normal otherwise. OnAddClicked
        /// also calls this handler directly with null arguments.
        /// </summary>
        private void OnScanningValueChanged(object sender, EventArgs e)
        {
            m_Add.KeyState = m_ScanningExtLO.Value ? SoftKeyStates.Pressed : SoftKeyStates.Normal;
        }
    }
}
