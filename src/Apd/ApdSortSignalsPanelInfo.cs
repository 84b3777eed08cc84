/*
 * Builds the APD sort-signals soft panel. The constructor binds the sort-order and auto-sort keys.
 * AddEnumSelectionsKeys creates four exclusive sort keys, by frequency, distribution level,
 * probability of time and time, and binds them to the "Sort Signal By" enum. Each key's ButtonData
 * holds its SortSignalBy value and its Position sets its slot, from 0 to 3.
 */
namespace Agilent.SA.Measurements.Apd
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    public class ApdSortSignalsPanelInfo : SignalListSortSignalsPanelInfo
    {
        /// <summary>
        /// The APD panel declares the distribution-level and probability keys itself. m_byFreq and
        /// m_byTime come from the base class.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_byDistLevel;
        private IOneOfNSelectionSoftKeyInfo m_byProb;

        public ApdSortSignalsPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The base constructor has run by this point, so m_sortOrder and m_autoSort exist and
            // only need their parameters.
            m_sortOrder.Param = _dataDictionary.SafeGet<IEnumParameter>("Sort Order");
            m_autoSort.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Auto Sort");
        }

        protected override void AddEnumSelectionsKeys()
        {
            m_byFreq = SoftKeyInfoFactory.CreateInstance(m_byFreq);
            m_byFreq.ButtonStyle = ImmediateActionStyle.Normal;
            m_byFreq.SetMultilineLabels(SoftpanelResources.ByFreq);
            // ButtonData ties this key to the SortSignalBy value it stands for within the bound
            // list.
            m_byFreq.ButtonData = SortSignalBy.ByFreq;
            m_byFreq.Position = 0;
            m_byFreq.HelpContext = 48057;
            Add(m_byFreq);

            m_byDistLevel = SoftKeyInfoFactory.CreateInstance(m_byDistLevel);
            m_byDistLevel.ButtonStyle = ImmediateActionStyle.Normal;
            m_byDistLevel.SetMultilineLabels(SoftpanelResources.ByDistLevel);
            m_byDistLevel.ButtonData = SortSignalBy.ByDistLevel;
            // Position 1 puts distribution level between frequency and probability.
            m_byDistLevel.Position = 1;
            m_byDistLevel.HelpContext = 48058;
            Add(m_byDistLevel);

            m_byProb = SoftKeyInfoFactory.CreateInstance(m_byProb);
            m_byProb.ButtonStyle = ImmediateActionStyle.Normal;
            m_byProb.SetMultilineLabels(SoftpanelResources.ByPrbltyOfTime);
            m_byProb.ButtonData = SortSignalBy.ByProb;
            m_byProb.Position = 2;
            m_byProb.HelpContext = 48059;
            Add(m_byProb);

            m_byTime = SoftKeyInfoFactory.CreateInstance(m_byTime);
            m_byTime.ButtonStyle = ImmediateActionStyle.Normal;
            m_byTime.SetMultilineLabels(SoftpanelResources.ByTime);
            m_byTime.ButtonData = SortSignalBy.ByTime;
            m_byTime.Position = 3;
            m_byTime.HelpContext = 48060;
            Add(m_byTime);

            // The array fixes the group's membership. A key not listed here would not take part in
            // the exclusive selection.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_byFreq, m_byDistLevel, m_byProb, m_byTime });
            // Binding "Sort Signal By" links the selected key to that enum parameter.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Sort Signal By");
            OneOfNInfoListCollection.Add(list);
        }

        protected override void AddHelpMapID()
        {
            // Help IDs run from 48056 for the panel, through 48057 to 48060 for the sort keys, to
            // 48061 and 48062 for sort order and auto sort.
            HelpContext = 48056;
            m_sortOrder.HelpContext = 48061;
            m_autoSort.HelpContext = 48062;
        }
    }
}
