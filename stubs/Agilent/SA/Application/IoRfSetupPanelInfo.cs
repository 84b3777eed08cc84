// Stand-in for the host's RF input setup panel (Input/Output > RF Input): the RF input port, the
// input coupling, the input impedance correction and the RF preselector keys. The port steps the
// measurement's RF signal input where the dictionary holds it; the preselector key is hidden until
// an EMI product shows it.
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class IoRfSetupPanelInfo : SoftPanelInfo {
        protected IRotarySoftKeyInfo m_rfInputPortBtn;
        protected IRotarySoftKeyInfo m_rfCoupling;
        protected IRotarySoftKeyInfo m_inputZCorrection;
        protected IRotarySoftKeyInfo m_RFPreselectorButton;

        public IoRfSetupPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "IoRfSetupPanelInfo";
            Title = "RF Input";
            m_rfInputPortBtn = AddRotaryKey(RotaryStyle.Normal, "RF Input Port");
            IEnumParameter input = data == null ? null : data.SafeGet<IEnumParameter>("RF Signal Input");
            if (input != null) {
                m_rfInputPortBtn.SelectedEnumParameter = input;
                m_rfInputPortBtn.AddElement(input);
            }
            m_rfCoupling = AddRotaryKey(RotaryStyle.Normal, "RF Coupling");
            m_rfCoupling.AddElement("AC", true);
            m_rfCoupling.AddElement("DC", false);
            m_inputZCorrection = AddRotaryKey(RotaryStyle.Normal, "Input Z Correction");
            m_inputZCorrection.AddElement("50 Ω", true);
            m_inputZCorrection.AddElement("75 Ω", false);
            m_RFPreselectorButton = AddRotaryKey(RotaryStyle.Normal, "RF Presel");
            m_RFPreselectorButton.AddElement("On", true);
            m_RFPreselectorButton.AddElement("Off", false);
            m_RFPreselectorButton.Enabled = false;
            m_RFPreselectorButton.Visible = false;
        }
    }
}
