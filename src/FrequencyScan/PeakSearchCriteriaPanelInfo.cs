using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// the PeakSearchCriteria SoftPanel. 
    /// </summary>
    /// 
    public class PeakSearchCriteriaPanelInfo : SoftPanelInfo
    {
        //soft keys
        protected IOneOfNSelectionSoftKeyInfo m_highest;
        protected IOneOfNSelectionSoftKeyInfo m_sameAsNextPeak;

        /// <summary>
        /// PeakSearchCriteriaPanelInfo constructor. Provides access to the Peak Search Criteria panel.
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// 
        public PeakSearchCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name                      = "PeakSearchCriteriaPanelInfo";
            Title                     = SoftpanelResources.PkSrchCriteriaTitle;
            HelpContext               = 32360; 

            //highest button
            m_highest                 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.HighestPeak);
            // ButtonData holds the enum value the bound parameter takes when this key is chosen,
            // so it must match a PeakSearchCriteria member.
            m_highest.ButtonData      = PeakSearchCriteria.Highest;
            m_highest.HelpContext     = 32361;
            m_highest.Position        = 0;
            m_highest.Click          += new EventHandler(OnClick);

            //same as next peak buttons
            m_sameAsNextPeak          = AddOneOfnSelectionKey(ImmediateActionStyle.DoubleSupplementText, SoftpanelResources.SameAsNextPeakCriteria);
            // The supplemental text shows which next-peak criteria this choice borrows: excursion
            // and threshold.
            m_sameAsNextPeak.SetMultilineSupplemental(SoftpanelResources.ExcThreshold);
            m_sameAsNextPeak.ButtonData = PeakSearchCriteria.SameAsNextPeak;
            m_sameAsNextPeak.HelpContext = 32362;
            m_sameAsNextPeak.Position = 1;
            m_sameAsNextPeak.Click += new EventHandler(OnClick);

            //create one-of-N instance with both soft keys
            OneOfNInfoList m_pkSearchList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{m_highest, m_sameAsNextPeak});
            // Binding to the parameter keeps the selection highlight in step with
            // PeakSearchCriteria, even when that value is changed elsewhere.
            m_pkSearchList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria");

            //register both onen_N readbacks with the single one-of-N instance.
            OneOfNInfoListCollection.Add(m_pkSearchList);          
        }

        private void OnClick(object sender, EventArgs e)
        {
            // Choosing either option returns at once to the previous panel, so no extra
            // confirmation step is needed.
            Previous();
        }
    }
}
