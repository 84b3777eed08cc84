/*
 * Builds the top-level Limits panel, which holds a rotary On/Off key bound to the LimitTestState
 * boolean parameter and two branch keys. The branch keys lead to the relative transmit power panel
 * and the carrier-frequency stability and modulation accuracy panel. The panel holds no numeric
 * limit keys of its own; it only switches limit testing and opens those sub-panels. The
 * constructor calls InitializeSoftkeys before setting Name, Title and HelpContext.
 */
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.FrameworkCore;
    using Agilent.SA.FrameworkCore.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measure.BitwiseMeas;
    using Agilent.SA.Measurements.BiasAnalysisMeasurement;
    using Keysight.SA.Data;

    /// <summary>
    /// This class represents the panel for Limits
    /// </summary>

    internal class LimitsEdrPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// This is a rotary key whose two elements map the labels On and Off to true and false.
        /// </summary>
        protected IRotarySoftKeyInfo m_LimitTestButton;
        /// <summary>
        /// The branch keys carry a SoftPanelActivationInfo that names the panel type they open,
        /// instead of a bound data parameter.
        /// </summary>
        protected IBranchSoftKeyInfo m_LimitsRelTranPowerPanelInfo;
        protected IBranchSoftKeyInfo m_LimitsCFModCharPanelInfo;

        public LimitsEdrPanelInfo(IDataDictionary dd)
        :base(dd)
        {
            InitializeSoftkeys();

            Name = "LimitsEdrPanelInfo";
            Title = "Limits";
            HelpContext = -1;
        }

        private void InitializeSoftkeys()
        {
            // The fields are null at this point, so only their declared types reach the factory,
            // and the rotary and branch fields yield different key kinds.
            m_LimitTestButton = SoftKeyInfoFactory.CreateInstance(m_LimitTestButton);
            m_LimitsRelTranPowerPanelInfo = SoftKeyInfoFactory.CreateInstance(m_LimitsRelTranPowerPanelInfo);
            m_LimitsCFModCharPanelInfo = SoftKeyInfoFactory.CreateInstance(m_LimitsCFModCharPanelInfo);
           
            m_LimitTestButton.ButtonStyle = RotaryStyle.Unknown;
            m_LimitTestButton.Enabled = true;
            m_LimitTestButton.Name = "m_LimitTestState";
            m_LimitTestButton.LabelText1 = "Limit Test";
            m_LimitTestButton.HelpContext = -1;
            m_LimitTestButton.Visible = true;
            // The element order lists On first and Off second in the rotary.
            m_LimitTestButton.AddElement("On", true);
            m_LimitTestButton.AddElement("Off", false);
            m_LimitTestButton.Position = 0;
            // The rotary's selection follows this boolean parameter: true picks On and false picks
            // Off, per the elements added above.
            m_LimitTestButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitTestState");

            m_LimitsRelTranPowerPanelInfo.ButtonStyle = BranchStyle.MultipleLabels;
            m_LimitsRelTranPowerPanelInfo.Enabled = true;
            m_LimitsRelTranPowerPanelInfo.HelpContext = -1;
            m_LimitsRelTranPowerPanelInfo.LabelText1 = "Relative";
            m_LimitsRelTranPowerPanelInfo.LabelText2 = "Transmit";
            m_LimitsRelTranPowerPanelInfo.LabelText3 = "Power";
            m_LimitsRelTranPowerPanelInfo.Name = "m_LimitsRelTranPowerPanelInfo";
            m_LimitsRelTranPowerPanelInfo.Position = 1;
            m_LimitsRelTranPowerPanelInfo.Visible = true;
            // Activating this key opens a LimitsRelTranPowerPanelInfo panel, which is identified
            // here only by its type.
            m_LimitsRelTranPowerPanelInfo.BranchContext = new SoftPanelActivationInfo(typeof(LimitsRelTranPowerPanelInfo));

            m_LimitsCFModCharPanelInfo.ButtonStyle = BranchStyle.MultipleLabels;
            m_LimitsCFModCharPanelInfo.Enabled = true;
            m_LimitsCFModCharPanelInfo.HelpContext = -1;
            m_LimitsCFModCharPanelInfo.LabelText1 = "Carrier Freq";
            m_LimitsCFModCharPanelInfo.LabelText2 = "Stability&&Mod";
            m_LimitsCFModCharPanelInfo.LabelText3 = " Accuracy";      // LabelText3 starts with whitespace to center the top line
            m_LimitsCFModCharPanelInfo.Name = "m_LimitsIcftPanelInfo";
            m_LimitsCFModCharPanelInfo.Visible = true;
            m_LimitsCFModCharPanelInfo.Position = 2;
            // This key branches to LimitsCFModCharPanelInfo and sits at position 2, the last slot
            // used on this panel.
            m_LimitsCFModCharPanelInfo.BranchContext = new SoftPanelActivationInfo(typeof(LimitsCFModCharPanelInfo));

            Add(m_LimitTestButton);
            Add(m_LimitsRelTranPowerPanelInfo);
            Add(m_LimitsCFModCharPanelInfo);
        }
    }
}
