/*
 * Builds the RRC Weighted sub-panel with two active-function keys that edit the "RRC Filter Alpha"
 * and "RRC Filter BW" parameters, alpha first, followed by two blank keys.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class RRCWeightedPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_FilterBWButton;
        private IActiveFunctionSoftKeyInfo m_FilterAlphaButton;

        public RRCWeightedPanelInfo(IDataDictionary dic)
            :base(dic, null)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_FilterBWButton = SoftKeyInfoFactory.CreateInstance(m_FilterBWButton);
            m_FilterAlphaButton = SoftKeyInfoFactory.CreateInstance(m_FilterAlphaButton);

            //
			// m_FilterBWButton
			//
            this.m_FilterBWButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NoChange;
            this.m_FilterBWButton.Enabled = true;
            this.m_FilterBWButton.HelpContext = 6020;
            this.m_FilterBWButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.ActiveAndAvailable;
            this.m_FilterBWButton.Name = "_FilterBW";
            this.m_FilterBWButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FilterBandwidth);
            this.m_FilterBWButton.UserEnabled = false;
            this.m_FilterBWButton.Visible = true;
            this.m_FilterBWButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("RRC Filter BW");

            //
            // m_FilterAlphaButton
            //
            this.m_FilterAlphaButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NoChange;
            this.m_FilterAlphaButton.Enabled = true;
            this.m_FilterAlphaButton.HelpContext = 6019;
            this.m_FilterAlphaButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.ActiveAndAvailable;
            this.m_FilterAlphaButton.Name = "_FilterAlpha";
            this.m_FilterAlphaButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FilterAlpha);
            this.m_FilterAlphaButton.UserEnabled = false;
            this.m_FilterAlphaButton.Visible = true;
            this.m_FilterAlphaButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("RRC Filter Alpha");

            Add(m_FilterAlphaButton);
            Add(m_FilterBWButton);
            AddBlankKey();
            AddBlankKey();

            Title = ResourceCatalog.SoftpanelResources.RrcWeightedTitle;
            Name = "RRC Weighted";
            HelpContext = 6018;
        }
    }
}
