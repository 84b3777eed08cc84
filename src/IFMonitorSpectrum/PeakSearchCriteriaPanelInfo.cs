using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    /// <summary> A panel for the soft panel information of peak search criteria</summary>
    /// 
    public class PeakSearchCriteriaPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_highestPeak;
        private IOneOfNSelectionSoftKeyInfo m_sameAsNextPeak;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">dataDictionary</param>
        public PeakSearchCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            InitializePanel();
            // Binding needs the buttons to exist, so it runs after InitializePanel.
            BindData();
        }

        /// <summary>
        /// private method to initialize the panel
        /// </summary>
        private void InitializePanel()
        {
            HelpContext = 47607;

            m_highestPeak = SoftKeyInfoFactory.CreateInstance(m_highestPeak);
            m_sameAsNextPeak = SoftKeyInfoFactory.CreateInstance(m_sameAsNextPeak);

            m_highestPeak.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_highestPeak.SetMultilineLabels(SoftpanelResources.HighestPeak);
            // ButtonData is the enum value the one-of-N list writes to PeakSearchCriteria when
            // this key is chosen.
            m_highestPeak.ButtonData = PeakSearchCriteria.HIGHEST_PEAK;
            m_highestPeak.Click += new EventHandler(OnClick);
            m_highestPeak.Position = 0;
            m_highestPeak.HelpContext = 47608;

            // Broken style allows the supplemental excursion and threshold text under the label.
            m_sameAsNextPeak.ButtonStyle = ImmediateActionStyle.Broken;
            m_sameAsNextPeak.SetMultilineLabels(SoftpanelResources.SameAsNextPeakCriteria);
            m_sameAsNextPeak.SetMultilineSupplemental(SoftpanelResources.ExcThreshold);
            m_sameAsNextPeak.ButtonData = PeakSearchCriteria.SAME_AS_NEXT_PEAK;
            m_sameAsNextPeak.Click += new EventHandler(OnClick);
            m_sameAsNextPeak.Position = 1;
            m_sameAsNextPeak.HelpContext = 47609;

            Add(m_highestPeak);
            Add(m_sameAsNextPeak);
            Name = "PeakSearchCriteriaPanel";
            Title = SoftpanelResources.PkSrchCriteriaTitle;
        }

        /// <summary>
        /// Bind the data to the peak search criteria buttons
        /// </summary>
        private void BindData()
        {
            // Grouping both keys makes exactly one of them show as selected, following the bound
            // parameter.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_highestPeak, m_sameAsNextPeak });
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria");
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        /// <summary>
        /// Method to handle the event for the softkey
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the arg for the event</param>
        private void OnClick(Object sender, EventArgs e)
        {
            // After a choice the menu goes back to the parent peak criteria panel, whose readback
            // is refreshed by its value-changed handler.
            Previous();
        }
    }
}
