/*
 * Builds the TV trigger setup panel: a numeric-entry key for the trigger line and two cycling keys
 * that open the field and standard selection panels, each bound to its named parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
	public class TvTriggerPanelInfo : SoftPanelInfo
	{
        protected IActiveFunctionSoftKeyInfo m_lineButton;
        protected IOneOfNBranchSoftKeyInfo m_fieldButton;
        protected IOneOfNBranchSoftKeyInfo m_standardButton;
        protected Keysight.SA.Data.IEnumParameter m_triggerSource;

        public TvTriggerPanelInfo(InstInterfaces.IDataDictionary dic)
            :
            base(dic)
        {
            InitializeComponent();

            ActiveContext = delegate
            {
                ActiveFunction = m_lineButton;
            };
        }

        private void InitializeComponent()
        {
            m_triggerSource = _dataDictionary["TriggerSource"] as Keysight.SA.Data.IEnumParameter;
            m_lineButton = SoftKeyInfoFactory.CreateInstance(m_lineButton);
            m_fieldButton = SoftKeyInfoFactory.CreateInstance(m_fieldButton);
            m_standardButton = SoftKeyInfoFactory.CreateInstance(m_standardButton);

            // Line button
            m_lineButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericEntry;
            m_lineButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TVLine);
            m_lineButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("TV Trigger Line");
            m_lineButton.HelpContext = 3417;

            // Field button
            m_fieldButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.ButtonCycle;
            m_fieldButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Field);
            m_fieldButton.BranchContext = new SoftPanelActivationInfo(typeof(TvTriggerFiledPanelInfo));
            m_fieldButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TV Trigger Field");
            m_fieldButton.HelpContext = 3418;

            // Standard button
            m_standardButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.ButtonCycle;
            m_standardButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Standard);
            m_standardButton.BranchContext = new SoftPanelActivationInfo(typeof(TvTriggerStandardPanelInfo));
            m_standardButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TV Trigger Standard");
            m_standardButton.HelpContext = 3423;

            // Adding buttons
            Add(m_lineButton);
            Add(m_fieldButton);
            Add(m_standardButton);

            //Title
            Title = ResourceCatalog.SoftpanelResources.TVSetupTitle;
        }
    }
}
