/*
 * Builds the "Output Power" limits soft panel out of four active-function softkeys, each bound by
 * name to a power-limit parameter in the data dictionary. The constructor calls
 * InitializeSoftkeys, which creates each key through SoftKeyInfoFactory, sets its label, help
 * context, position and parameter, and then adds the keys to the panel in position order 0 to 3.
 * Only after that does the constructor set the panel's own Name, Title and HelpContext. The two
 * average-power keys are user-enabled and the two peak keys are not.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
#pragma warning disable CS8618
    internal class LimitsOutputPowerPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The key fields get their values in InitializeSoftkeys rather than where they are
        /// declared, so the nullable warning CS8618 is switched off around them.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_AvgPowUpper;
        protected IActiveFunctionSoftKeyInfo m_AvgPowLower;
        protected IActiveFunctionSoftKeyInfo m_PeakPowUpper;
        protected IActiveFunctionSoftKeyInfo m_PeakPwrUpperRel;
#pragma warning restore CS8618
        public LimitsOutputPowerPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializeSoftkeys();
            Name = "LimitsOutputPowerPanelInfo";
            Title = "Output Power";
            HelpContext = 36490;
        }

        private void InitializeSoftkeys()
        {
            // Each field is still unassigned when it is passed to the factory, and the returned
            // instance then replaces it.
            m_AvgPowUpper = SoftKeyInfoFactory.CreateInstance(m_AvgPowUpper);
            m_AvgPowLower = SoftKeyInfoFactory.CreateInstance(m_AvgPowLower);
            m_PeakPowUpper = SoftKeyInfoFactory.CreateInstance(m_PeakPowUpper);
            m_PeakPwrUpperRel = SoftKeyInfoFactory.CreateInstance(m_PeakPwrUpperRel);

            // m_AvgPowUpper
            m_AvgPowUpper.ButtonStyle = ActiveFunctionStyle.Normal;
            m_AvgPowUpper.Enabled = true;
            m_AvgPowUpper.HelpContext = 36408;
            m_AvgPowUpper.LabelText1 = "Average Upper";
            m_AvgPowUpper.Name = "m_AvgPowUpper";
            // Position numbers these keys 0 to 3 in the same order as the Add calls at the end of
            // this method.
            m_AvgPowUpper.Position = 0;
            // SafeGet looks up the parameter by its data dictionary name, so this string has to
            // match the name the measurement registered.
            m_AvgPowUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("AvgPowerUpper");
            m_AvgPowUpper.UserEnabled = true;
            m_AvgPowUpper.Visible = true;

            // m_AvgPowLower
            m_AvgPowLower.ButtonStyle = ActiveFunctionStyle.Normal;
            m_AvgPowLower.Enabled = true;
            m_AvgPowLower.HelpContext = 36409;
            m_AvgPowLower.LabelText1 = "Average Lower";
            m_AvgPowLower.Name = "m_AvgPowLower";
            m_AvgPowLower.Position = 1;
            m_AvgPowLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("AvgPowerLower");
            m_AvgPowLower.UserEnabled = true;
            m_AvgPowLower.Visible = true;

            // m_PeakPowUpper
            m_PeakPowUpper.ButtonStyle = ActiveFunctionStyle.Normal;
            m_PeakPowUpper.HelpContext = 36410;
            m_PeakPowUpper.LabelText1 = "Peak Upper";
            m_PeakPowUpper.Name = "m_PeakPowUpper";
            m_PeakPowUpper.Position = 2;
            m_PeakPowUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("PeakPowerUpper");
            // Both peak keys are given UserEnabled false, while both average keys are given true.
            m_PeakPowUpper.UserEnabled = false;
            m_PeakPowUpper.Visible = true;

            // m_PeakPwrUpperRel
            m_PeakPwrUpperRel.ButtonStyle = ActiveFunctionStyle.Modified;
            m_PeakPwrUpperRel.HelpContext = 36509;
            m_PeakPwrUpperRel.LabelText1 = "Rel Peak Upper";
            m_PeakPwrUpperRel.SupplementalText = "(Rel to Avg Pwr)";
            m_PeakPwrUpperRel.Name = "m_PeakPwrUpperRel";
            m_PeakPwrUpperRel.Position = 3;
            m_PeakPwrUpperRel.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("PeakPowerRel");
            m_PeakPwrUpperRel.UserEnabled = false;
            m_PeakPwrUpperRel.Visible = true;


            // The keys are added only after every property has been set, in the order of their
            // Position values.
            Add(m_AvgPowUpper);
            Add(m_AvgPowLower);
            Add(m_PeakPowUpper);
            Add(m_PeakPwrUpperRel);
        }
    }
}
