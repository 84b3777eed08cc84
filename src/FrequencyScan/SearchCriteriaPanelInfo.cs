/*
 * Offers three mutually exclusive search modes and two count settings. The three mode keys form
 * one one-of-N group bound to the SearchCriteria enum parameter, and each key's click handler
 * writes that key's enum value. The number of peaks is an on/off numeric key, while the number of
 * subranges is a plain numeric key. Every binding is looked up in the data dictionary through
 * SafeGet by its NameStrings key.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class SearchCriteriaPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_peakCrit;
        private IOneOfNSelectionSoftKeyInfo m_peakCritLimits;
        private IOneOfNSelectionSoftKeyInfo m_subrangeLimits;
        private IActiveFunctionSoftKeyInfo m_numOfPeaks;
        private IActiveFunctionSoftKeyInfo m_numOfSubranges;

        public SearchCriteriaPanelInfo(IDataDictionary data) : base(data)
        {
            Name = "SearchCriteriaPanel";
            Title = SoftpanelResources.SearchCriteriaTitle;
            HelpContext = 32285;

            // Positions 0 to 2 are given to the mode keys. The count keys sit at 4 and 5, so
            // position 3 gets no key from this panel.
            m_peakCrit = AddOneOfnSelectionKey(ImmediateActionStyle.Categorical, SoftpanelResources.PeakCriteriaOnly);
            // ButtonData ties each key to the enum value it represents, so the group can highlight
            // the key whose value the bound parameter holds.
            m_peakCrit.ButtonData = SearchCriteria.PeakCriteria;
            m_peakCrit.HelpContext = 33010;
            m_peakCrit.Position = 0;
            m_peakCrit.Click = OnPeakCrit_Click;

            m_peakCritLimits = AddOneOfnSelectionKey(ImmediateActionStyle.Categorical, SoftpanelResources.PeakCriteriaAndLimits);
            m_peakCritLimits.ButtonData = SearchCriteria.LimitLines;
            m_peakCritLimits.HelpContext = 33011;
            m_peakCritLimits.Position = 1;
            m_peakCritLimits.Click = OnPeakCritLimits_Click;

            m_subrangeLimits = AddOneOfnSelectionKey(ImmediateActionStyle.Categorical, SoftpanelResources.SubrangesAndLimits);
            m_subrangeLimits.ButtonData = SearchCriteria.Subrange;
            m_subrangeLimits.HelpContext = 33053;
            m_subrangeLimits.Position = 2;
            m_subrangeLimits.Click = OnSubrangeLimits_Click;

            // Grouping the keys makes them act as one selection: binding the group to
            // SearchCriteria lets the highlighted key follow the parameter when it is changed
            // elsewhere.
            OneOfNInfoList testDisplayInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_peakCrit, m_peakCritLimits, m_subrangeLimits});
            testDisplayInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SearchCriteria);
            OneOfNInfoListCollection.Add(testDisplayInfoList);

            // BinaryReal pairs a numeric value with an On/Off state. The number comes from
            // NumOfPeaks and the state comes from the separate NumOfPeaksState boolean.
            m_numOfPeaks = AddActiveFunctionKey(ActiveFunctionStyle.BinaryReal, SoftpanelResources.NumberOfPeaks);
            m_numOfPeaks.Position = 4;
            m_numOfPeaks.KeyState = SoftKeyStates.Normal;
            m_numOfPeaks.HelpContext = 33054;
            m_numOfPeaks.BinaryLeftText = SoftpanelResources.On;
            m_numOfPeaks.BinaryRightText = SoftpanelResources.Off;
            m_numOfPeaks.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumOfPeaks);
            m_numOfPeaks.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.NumOfPeaksState);

            // Real style has no On/Off half, so the subrange count is always shown as a plain
            // number.
            m_numOfSubranges = AddActiveFunctionKey(ActiveFunctionStyle.Real, SoftpanelResources.NumberOfSubranges);
            m_numOfSubranges.Position = 5;
            m_numOfSubranges.KeyState = SoftKeyStates.Normal;
            m_numOfSubranges.HelpContext = 33055;
            m_numOfSubranges.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumOfSubranges);
        }

        /// <summary>
        /// Each handler looks the parameter up again on every click rather than caching it, and
        /// sets the same value that the key's ButtonData names.
        /// </summary>
        private void OnPeakCrit_Click(object sender, EventArgs e)
        {
            var parameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SearchCriteria);
            parameter.Value = SearchCriteria.PeakCriteria;
        }

        private void OnPeakCritLimits_Click(object sender, EventArgs e)
        {
            var parameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SearchCriteria);
            parameter.Value = SearchCriteria.LimitLines;
        }

        private void OnSubrangeLimits_Click(object sender, EventArgs e)
        {
            var parameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SearchCriteria);
            parameter.Value = SearchCriteria.Subrange;
        }
    }
}
