/*
 * Builds the Method soft panel, where two radio keys choose plain integration bandwidth or
 * RRC-weighted measurement by writing false or true into the "RRC Filter State" parameter. The RRC
 * key branches to RRCWeightedPanelInfo and shows the current filter alpha as its bracketed
 * indirect text, refreshed whenever that parameter changes.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class MethodPanelInfo:SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_IntegBWButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_RRCWeightedButton;

        private IDoubleParameter m_RRCFilterAlpha;
        private IBooleanParameter m_RRCFilterOnOff;

        public MethodPanelInfo(IDataDictionary dic): base(dic, null)
        {
            // InitializePanel must come first because the Add calls and the radio group use the
            // keys it creates, and BindData must come before the group binding and the alpha
            // handler, which use the parameters it looks up.
            InitializePanel();
            BindData();
            Add(m_IntegBWButton);
            Add(m_RRCWeightedButton);
            OneOfNInfoList radioGroup = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_IntegBWButton, m_RRCWeightedButton });
            // Each key's ButtonData is the value written to this boolean: Integ BW writes false
            // and RRC Weighted writes true, and the parameter's current value picks the
            // highlighted key.
            radioGroup.BindParameter = m_RRCFilterOnOff;
            OneOfNInfoListCollection.Add(radioGroup);

            // Keeps the RRC key's bracketed alpha text in step with the parameter after each
            // change.
            AddEventInfo(m_RRCFilterAlpha, OnRRCFilterAlphaChanged, "AfterValueChanged", true);

            HelpContext = 6018;
            Name = "Method";
            Title = ResourceCatalog.SoftpanelResources.MethodTitle;
        }

        private void InitializePanel()
        {
            m_IntegBWButton = SoftKeyInfoFactory.CreateInstance(m_IntegBWButton);
            m_IntegBWButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoChange;
            m_IntegBWButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.IntegBw);
            m_IntegBWButton.HelpContext = 6018;
            m_IntegBWButton.Name = "Integ BW";
            m_IntegBWButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_IntegBWButton.ButtonData = false;

            m_RRCWeightedButton = SoftKeyInfoFactory.CreateInstance(m_RRCWeightedButton);
            m_RRCWeightedButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.LargeFunction;
            m_RRCWeightedButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RrcWeighted);
            // This fixed starting text is replaced with the live alpha only once the parameter
            // raises AfterValueChanged.
            m_RRCWeightedButton.IndirectText = "[" + ResourceCatalog.SoftpanelResources.Alpha + ": 0.22]";

            m_RRCWeightedButton.Enabled = true;
            m_RRCWeightedButton.HelpContext = 6018;
            m_RRCWeightedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.ActiveAndAvailable;
            m_RRCWeightedButton.Name = "RRCWeighted";
            m_RRCWeightedButton.UserEnabled = false;
            m_RRCWeightedButton.Visible = true;
            m_RRCWeightedButton.BranchContext = new SoftPanelActivationInfo(typeof(RRCWeightedPanelInfo));
            m_RRCWeightedButton.ButtonData = true;
        }

        private void BindData()
        {
            m_RRCFilterAlpha = _dataDictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha");
            m_RRCFilterOnOff = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter State");
        }

        private void OnRRCFilterAlphaChanged(object sender, System.EventArgs e)
        {
            // Update the indirect text - alpha value changes.
            double val = m_RRCFilterAlpha.Value;
            // For an alpha of 0.35 this gives "[" plus the Alpha resource text plus ": 0.35]", and
            // double.ToString formats the number with the current culture.
            m_RRCWeightedButton.IndirectText = "[" + ResourceCatalog.SoftpanelResources.Alpha + ": " + val.ToString() + "]";
        }
    }
}
