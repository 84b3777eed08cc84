/*
 * Extends the RF input setup panel so that the input port, coupling, input impedance correction
 * and preselector keys are locked while a measurement runs. The constructor fetches the
 * EMIReceiver resource manager, hooks a disabled-click handler on three of those keys, and
 * subscribes IsMeasRunning to value changes of the m_isStart boolean. IsMeasRunning then enables
 * or disables all four keys together from that flag. Pressing one of the three hooked keys while
 * it is disabled posts an advisory message.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System.Windows;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class DanRFIOPanel : IoRfSetupPanelInfo
    {
        private ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;

        public DanRFIOPanel(IDataDictionary data): base(data)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            this.m_rfInputPortBtn.DisabledClick += new EventHandler(OnButton_DisabledClick);
            this.m_rfCoupling.DisabledClick += new EventHandler(OnButton_DisabledClick);
            this.m_inputZCorrection.DisabledClick += new EventHandler(OnButton_DisabledClick);
            // The preselector key is made usable and visible here only on the PXA product family;
            // on other families it keeps the state the base panel gives it.
            if (Utils.LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.PXA)
            {
                m_RFPreselectorButton.Enabled = true;
                m_RFPreselectorButton.Visible = true;
            }
            // Subscribed after the disabled-click hooks are in place, so later changes of
            // m_isStart drive the key states through IsMeasRunning.
            this.AddEventInfo(_dataDictionary[NameStrings.m_isStart], new EventHandler(IsMeasRunning), "AfterValueChanged", true);
        }
        /// <summary>
        /// Reached only through DisabledClick on the port, coupling and impedance keys; it changes
        /// no state, and nothing is posted when no message service is registered.
        /// </summary>
        void OnButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService msgSvc = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
            if (msgSvc != null)
            {
                msgSvc.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }

        }
        /// <summary>
        /// Reads the flag from the dictionary, not from the sender. True disables all four keys and
        /// false enables all four, the preselector key included on any product family.
        /// </summary>
        private void IsMeasRunning(object sender, EventArgs e)
        {
            IBooleanParameter isMeasRunning = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.m_isStart);

            if (isMeasRunning.Value)
            {
                this.m_RFPreselectorButton.Enabled = false;
                this.m_rfInputPortBtn.Enabled = false;
                this.m_rfCoupling.Enabled = false;
                this.m_inputZCorrection.Enabled = false;
            }
            else
            {
                this.m_RFPreselectorButton.Enabled = true;
                this.m_rfInputPortBtn.Enabled =true;
                this.m_rfCoupling.Enabled = true;
                this.m_inputZCorrection.Enabled = true;
            }
        }
    }
}
