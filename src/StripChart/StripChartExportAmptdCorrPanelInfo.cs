/*
 * Builds a two-page selection panel for choosing which of eight amplitude corrections to export.
 * Corrections 1 to 6 fill positions 0 to 5 on the first page; after a page break, corrections 7
 * and 8 take positions 0 and 1 on the second. All eight keys are grouped in one OneOfNInfoList
 * bound to the SCHExportSelectedAmptdCorr parameter, so the keys and that parameter track the same
 * choice. Any key click returns to the previous panel. The export-data panel reads the same
 * parameter for its supplemental text and for the export index.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.StripChart
{
    public class StripChartExportAmptdCorrPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each key's ButtonData is an SCHAmptdCorr value, the type the bound parameter's Value is
        /// cast to elsewhere.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr1, m_corr2, m_corr3, m_corr4,
                    m_corr5, m_corr6, m_corr7, m_corr8;

        /// <summary>
        /// Takes only the data dictionary; the export-data panel opens it through a
        /// SoftPanelActivationInfo that carries no arguments.
        /// </summary>
        public StripChartExportAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "RTDExportAmptdCorrPanel";
            Title = SoftpanelResources.AmptdCorr;
            HelpContext = 2612;

            // The order matters: the page break between the two initializers puts corrections 7
            // and 8 on a second page, where positions restart at 0.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();

            //Register OneOfNSelectionSoftKeyInfo objects into a collection and bind them to a data object.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_corr1, m_corr2, m_corr3,
                m_corr4, m_corr5, m_corr6, m_corr7, m_corr8 });

            // Binding happens only after both pages are built, because the list holds the key
            // references assigned in the initializers.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SCHExportSelectedAmptdCorr);
            OneOfNInfoListCollection.Add(list);

        }

        private void InitializePanel1()
        {
            m_corr1 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 1");
            m_corr1.ButtonData = SCHAmptdCorr.One;
            m_corr1.Position = 0;
            m_corr1.Click = OnClick;

            m_corr2 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 2");
            m_corr2.ButtonData = SCHAmptdCorr.Two;
            m_corr2.Position = 1;
            m_corr2.Click = OnClick;

            m_corr3 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 3");
            m_corr3.ButtonData = SCHAmptdCorr.Three;
            m_corr3.Position = 2;
            m_corr3.Click = OnClick;

            m_corr4 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 4");
            m_corr4.ButtonData = SCHAmptdCorr.Four;
            m_corr4.Position = 3;
            m_corr4.Click = OnClick;

            m_corr5 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 5");
            m_corr5.ButtonData = SCHAmptdCorr.Five;
            m_corr5.Position = 4;
            m_corr5.Click = OnClick;

            m_corr6 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 6");
            m_corr6.ButtonData = SCHAmptdCorr.Six;
            m_corr6.Position = 5;
            m_corr6.Click = OnClick;
        }

        private void InitializePanel2()
        {

            m_corr7 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 7");
            m_corr7.ButtonData = SCHAmptdCorr.Seven;
            // Positions restart at 0 because this key sits on the second page.
            m_corr7.Position = 0;
            m_corr7.Click = OnClick;

            m_corr8 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Correction + " 8");
            m_corr8.ButtonData = SCHAmptdCorr.Eight;
            m_corr8.Position = 1;
            m_corr8.Click = OnClick;
        }

        private void OnClick(object sender, System.EventArgs e)
        {
            // Every selection key shares this handler, so choosing any correction goes straight
            // back to the calling panel.
            Previous();
        }
    }
}
