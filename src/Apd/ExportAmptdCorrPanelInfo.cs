/*
 * Sub-panel that picks one of eight amplitude corrections for export. Eight one-of-N keys over two
 * pages are grouped on ApdExportSelectedAmptdCorr, the parameter that ApdExportDataPanelInfo shows
 * as supplemental text and passes as the item index on Save As. Each key's click only returns to
 * the previous panel.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
	public class ExportAmptdCorrPanelInfo : SoftPanelInfo
	{
		#region Members

        /// <summary>
        /// Assigned by InitializePanel1 and InitializePanel2; the constructor builds the group from
        /// all eight, so both must run before that.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr1;
        protected IOneOfNSelectionSoftKeyInfo m_corr2;
        protected IOneOfNSelectionSoftKeyInfo m_corr3;
        protected IOneOfNSelectionSoftKeyInfo m_corr4;
        protected IOneOfNSelectionSoftKeyInfo m_corr5;
        protected IOneOfNSelectionSoftKeyInfo m_corr6;
        protected IOneOfNSelectionSoftKeyInfo m_corr7;
        protected IOneOfNSelectionSoftKeyInfo m_corr8;

		#endregion Members

		#region Constructors and Destructors

		public ExportAmptdCorrPanelInfo(IDataDictionary data) : base(data)
		{
            Title = ResourceCatalog.SoftpanelResources.AmptdCorr;
			HelpContext = 2612;

            // Keys 1–6 go on the first page, then a page break, then keys 7 and 8, whose positions
            // start again at 0.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();

            // Create AmptdCorr OneOfNInfoList
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_corr1, m_corr2, m_corr3, m_corr4, 
                m_corr5, m_corr6, m_corr7, m_corr8});
            // Each key's ButtonData is the ApdAmptdCorr value that this binding ties to the key,
            // One through Eight.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdExportSelectedAmptdCorr);
            OneOfNInfoListCollection.Add(list);
		}

        private void InitializePanel1()
        {
            // The label is the Correction resource text with the number appended, for example "…
            // 1".
            m_corr1 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 1");
            m_corr1.ButtonData = ApdAmptdCorr.One;
            m_corr1.Position = 0;
            m_corr1.Click = OnClick;
            m_corr2 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 2");
            m_corr2.ButtonData = ApdAmptdCorr.Two;
            m_corr2.Position = 1;
            m_corr2.Click = OnClick;
            m_corr3 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 3");
            m_corr3.ButtonData = ApdAmptdCorr.Three;
            m_corr3.Position = 2;
            m_corr3.Click = OnClick;
            m_corr4 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 4");
            m_corr4.ButtonData = ApdAmptdCorr.Four;
            m_corr4.Position = 3;
            m_corr4.Click = OnClick;
            m_corr5 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 5");
            m_corr5.ButtonData = ApdAmptdCorr.Five;
            m_corr5.Position = 4;
            m_corr5.Click = OnClick;
            m_corr6 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 6");
            m_corr6.ButtonData = ApdAmptdCorr.Six;
            m_corr6.Position = 5;
            m_corr6.Click = OnClick;
        }

        private void InitializePanel2()
        {
            m_corr7 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 7");
            m_corr7.ButtonData = ApdAmptdCorr.Seven;
            m_corr7.Position = 0;
            m_corr7.Click = OnClick;
            m_corr8 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Correction + " 8");
            m_corr8.ButtonData = ApdAmptdCorr.Eight;
            m_corr8.Position = 1;
            m_corr8.Click = OnClick;
        }
		#endregion Constructors and Destructors

        /// <summary>
        /// Only navigates back; the selection is handled through the bound group, not here.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
	}
}
