/*
 * Builds the "Rel Tx Power" limits soft panel with two Tall softkeys whose labels take two lines.
 * One key is bound to the upper relative-power limit parameter and the other to the lower one, and
 * both are added at positions 0 and 1.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
#pragma warning disable CS8618
    internal class LimitsRelTranPowerPanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_RelPowUpper;
        protected IActiveFunctionSoftKeyInfo m_RelPowLower;
#pragma warning restore CS8618
        public LimitsRelTranPowerPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializeSoftkeys();
            // The panel Name leaves out the "Tran" that the class name has, so anything that finds
            // this panel by Name must use this exact string.
            Name = "LimitsRelPowerPanelInfo";
            Title = "Rel Tx Power";
            HelpContext = 36497;
        }

        private void InitializeSoftkeys()
        {
            m_RelPowUpper = SoftKeyInfoFactory.CreateInstance(m_RelPowUpper);
            m_RelPowLower = SoftKeyInfoFactory.CreateInstance(m_RelPowLower);


            // m_RelPowUpper
            m_RelPowUpper.ButtonStyle = ActiveFunctionStyle.Tall;
            m_RelPowUpper.Enabled = true;
            m_RelPowUpper.HelpContext = 36439;
            m_RelPowUpper.LabelText1 = "Rel Power";
            m_RelPowUpper.LabelText2 = "Upper";
            m_RelPowUpper.Name = "m_RelPowUpper";
            m_RelPowUpper.Position = 0;
            m_RelPowUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("RelPowerUpper");
            m_RelPowUpper.UserEnabled = true;
            m_RelPowUpper.Visible = true;

            // m_RelPowLower
            m_RelPowLower.ButtonStyle = ActiveFunctionStyle.Tall;
            m_RelPowLower.Enabled = true;
            m_RelPowLower.HelpContext = 36440;
            m_RelPowLower.LabelText1 = "Rel Power";
            m_RelPowLower.LabelText2 = "Lower";
            m_RelPowLower.Name = "m_RelPowLower";
            m_RelPowLower.Position = 1;
            m_RelPowLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("RelPowerLower");
            m_RelPowLower.UserEnabled = true;
            m_RelPowLower.Visible = true;


            // The add order matches Position 0 and then 1.
            Add(m_RelPowUpper);
            Add(m_RelPowLower);
        }
    }
}
