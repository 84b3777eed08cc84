/*
 * Builds the Peak Search Criteria panel, where two keys form a one-of-N choice for the
 * PeakSearchCriteria parameter: Highest Peak, or the same excursion and threshold rules as next
 * peak. The constructor binds the parameter, then CreateKeys builds the keys and the bound list
 * and AddKeys places them. Both methods are virtual, so a subclass can change the set of keys.
 * Choosing either key returns to the previous panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    public class PkSrchCriteriaPanelInfo : SoftPanelInfo
    {
        public PkSrchCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;

            BindParams();
            CreateKeys();
            AddKeys();
        }

        void BindParams()
        {
            m_peakSearchCriteria = m_data.SafeGet<IEnumParameter>("PeakSearchCriteria");
        }

        protected virtual void CreateKeys()
        {
            Name = "pksrchcritpanel";
            Title = SoftpanelResources.PkSrchCriteriaTitle;
            HelpContext = 10087;

            // The list is bound to PeakSearchCriteria and registered in OneOfNInfoListCollection
            // at the end; each key added to it carries its PeakCriteriaType value as ButtonData.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _highestPeakBtn, _useExcAndThrBtn });
            list.BindParameter = m_peakSearchCriteria;

            _highestPeakBtn = SoftKeyInfoFactory.CreateInstance(_highestPeakBtn);
            _highestPeakBtn.Name = "highestpeakkey";
            _highestPeakBtn.ButtonStyle = ImmediateActionStyle.Hierarchical;
            _highestPeakBtn.ButtonData = PeakCriteriaType.HighestPeak;
            _highestPeakBtn.SetMultilineLabels(SoftpanelResources.HighestPeak);
            _highestPeakBtn.HelpContext = 10088;
            _highestPeakBtn.Click = OnAutoReturn;
            list.Add(_highestPeakBtn);



            _useExcAndThrBtn = SoftKeyInfoFactory.CreateInstance(_useExcAndThrBtn);
            _useExcAndThrBtn.Name = "useexcthrkey";
            _useExcAndThrBtn.ButtonStyle = ImmediateActionStyle.FullheightHalfLabels;
            _useExcAndThrBtn.ButtonData = PeakCriteriaType.UserSettings;
            _useExcAndThrBtn.SetMultilineLabels(SoftpanelResources.SameAsNextPeakCriteria);
            _useExcAndThrBtn.SetMultilineSupplemental(SoftpanelResources.ExcThreshold);
            _useExcAndThrBtn.HelpContext = 10089;
            _useExcAndThrBtn.Click = OnAutoReturn;
            list.Add(_useExcAndThrBtn);

            OneOfNInfoListCollection.Add(list);
        }
        /// <summary>
        /// Skips any key that an overriding CreateKeys left null.
        /// </summary>
        protected virtual void AddKeys()
        {
            if (_highestPeakBtn != null)
                Add(_highestPeakBtn);

            if (_useExcAndThrBtn != null)
                Add(_useExcAndThrBtn);
        }
        /// <summary>
        /// Both keys use this handler, so picking either option calls Previous and leaves this
        /// panel at once.
        /// </summary>
        private void OnAutoReturn(object sender, EventArgs e)
        {
            Previous();
        }

        IOneOfNSelectionSoftKeyInfo _useExcAndThrBtn;
        IOneOfNSelectionSoftKeyInfo _highestPeakBtn;
        IEnumParameter m_peakSearchCriteria;
        IDataDictionary m_data;
    }
}
