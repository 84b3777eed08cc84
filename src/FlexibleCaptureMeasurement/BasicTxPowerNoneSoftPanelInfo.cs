/*
 * Concrete radio-standard "None" transmit power panel. It hands the four "Basic TxPower None"
 * parameter names to BasicTxPowerRadioStdSoftPanelInfoBase, which builds the keys and calls
 * InitializeHelpContext during its own constructor, before Name and Title here are set.
 */
using System;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicTxPowerNoneSoftPanelInfo : BasicTxPowerRadioStdSoftPanelInfoBase
    {
        public BasicTxPowerNoneSoftPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd) : base(dd, "Basic TxPower None Digital IF BW", "Basic TxPower None Filter Type", "Basic TxPower None Filter BW", "Basic TxPower None Filter Alpha")
        {
            base.Name = "NoneSoftPanel";
            base.Title = this.m_ResourceManager.GetString("None");
        }

        protected override void InitializeHelpContext()
        {
            this.m_DigitalIFBwSoftKey.HelpContext = 35154;
            this.m_FilterTypeSoftKey.HelpContext = 35155;
            this.m_FilterBwSoftKey.HelpContext = 35239;
            this.m_FilterAlphaSoftKey.HelpContext = 35159;
            base.HelpContext = 35153;
        }
    }
}
