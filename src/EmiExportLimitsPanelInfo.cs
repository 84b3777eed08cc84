/*
 * Builds the export limit sub-panel. Six keys labelled Limit 1 to Limit 6 form one one-of-N group
 * bound to the "Emi Export Selected Limit" parameter. Pressing any of them steps back to the
 * previous panel. The export data panel reads that parameter for the limit key's supplemental text
 * and for the Save As index.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Types;

    public class EmiExportLimitsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// One selection key per limit line, placed at positions 0 to 5 by InitializePanel.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_limit1;
        protected IOneOfNSelectionSoftKeyInfo m_limit2;
        protected IOneOfNSelectionSoftKeyInfo m_limit3;
        protected IOneOfNSelectionSoftKeyInfo m_limit4;
        protected IOneOfNSelectionSoftKeyInfo m_limit5;
        protected IOneOfNSelectionSoftKeyInfo m_limit6;

        /// <summary>
        /// InitializePanel must run before BindData, which groups the keys it creates.
        /// </summary>
        public EmiExportLimitsPanelInfo(IDataDictionary data)
            : base(data)
        {
            HelpContext = 32037;

            InitializePanel();
            BindData();
        }

        private void InitializePanel()
        {
            // The label is the localized LimitFormat string filled with the limit number.
            // ButtonData ties the key to the matching enumEmiLimitLines value.
            m_limit1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, String.Format(SoftpanelResources.LimitFormat, 1));
            m_limit1.ButtonData = enumEmiLimitLines.One;
            m_limit1.Click = new EventHandler(OnClick);
            m_limit1.Position = 0;

            m_limit2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, String.Format(SoftpanelResources.LimitFormat, 2));
            m_limit2.ButtonData = enumEmiLimitLines.Two;
            m_limit2.Click = new EventHandler(OnClick);
            m_limit2.Position = 1;

            m_limit3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, String.Format(SoftpanelResources.LimitFormat, 3));
            m_limit3.ButtonData = enumEmiLimitLines.Three;
            m_limit3.Click = new EventHandler(OnClick);
            m_limit3.Position = 2;

            m_limit4 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, String.Format(SoftpanelResources.LimitFormat, 4));
            m_limit4.ButtonData = enumEmiLimitLines.Four;
            m_limit4.Click = new EventHandler(OnClick);
            m_limit4.Position = 3;

            m_limit5 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, String.Format(SoftpanelResources.LimitFormat, 5));
            m_limit5.ButtonData = enumEmiLimitLines.Five;
            m_limit5.Click = new EventHandler(OnClick);
            m_limit5.Position = 4;

            m_limit6 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, String.Format(SoftpanelResources.LimitFormat, 6));
            m_limit6.ButtonData = enumEmiLimitLines.Six;
            m_limit6.Click = new EventHandler(OnClick);
            m_limit6.Position = 5;

            Name = "ExportLimitLinesPanel";

            Title = SoftpanelResources.Limit; // ("Limit", 238, "Limit"),
        }

        private void BindData()
        {
            // The group is bound to the same parameter name the export data panel reads, so the
            // key chosen here is what Save As exports.
            OneOfNInfoList OneOfNSel = new OneOfNInfoList(new IOneOfNSelectionInfo[] {m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6});
            OneOfNSel.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Selected Limit");
            base.OneOfNInfoListCollection.Add(OneOfNSel);
        }

        /// <summary>
        /// Every limit key shares this handler, which only steps back to the previous panel and
        /// does not itself write the parameter.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
