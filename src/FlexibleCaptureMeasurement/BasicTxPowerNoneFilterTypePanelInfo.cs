/*
 * Overrides the help-context hook of BasicTxPowerFilterTypePanelInfoBase. It assigns help ids to
 * the Gaussian, flat-top, RRC and short Nyquist filter keys and to the panel itself, and adds
 * nothing else.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicTxPowerNoneFilterTypePanelInfo : BasicTxPowerFilterTypePanelInfoBase
    {
        public BasicTxPowerNoneFilterTypePanelInfo(IDataDictionary _dataDictionary, object[] ConstructorArgs) : base(_dataDictionary, ConstructorArgs)
        {
        }

        protected override void InitializeHelpContext()
        {
            this.m_Gaussian.HelpContext = 35156;
            this.m_FlatTop.HelpContext = 35157;
            this.m_RRC.HelpContext = 35158;
            this.m_ShortNyquist.HelpContext = 35238;
            base.HelpContext = 35155;
        }
    }
}
