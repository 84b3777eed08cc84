/*
 * Builds a two-page menu for picking which of eight amplitude corrections to export. The
 * constructor fills page one with corrections 1 to 6, inserts a page break, and fills page two
 * with corrections 7 and 8. It then puts all eight keys into one one-of-N list bound to the
 * selected-correction enum parameter, tying each key's ButtonData value to that parameter. Every
 * key's click handler calls Previous, so a choice returns to the calling menu.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class DanExportAmptdCorrPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_corr1;
        protected IOneOfNSelectionSoftKeyInfo m_corr2;
        protected IOneOfNSelectionSoftKeyInfo m_corr3;
        protected IOneOfNSelectionSoftKeyInfo m_corr4;
        protected IOneOfNSelectionSoftKeyInfo m_corr5;
        protected IOneOfNSelectionSoftKeyInfo m_corr6;
        protected IOneOfNSelectionSoftKeyInfo m_corr7;
        protected IOneOfNSelectionSoftKeyInfo m_corr8;

        public DanExportAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(DanExportDataPanelInfo));
            Name = "DanExportAmptdCorrPanel";
            Title = SoftpanelResources.AmptdCorr;
            HelpContext = 2612;

            InitializePanel1();
            // The break must sit between the two initializers so that keys 7 and 8 land on the
            // second page. Their Position values restart at 0 there.
            AddPageBreak();
            InitializePanel2();

            // The list is built only after both pages exist. Building it earlier would capture
            // null fields for keys not yet created.
            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_corr1, m_corr2, m_corr3, m_corr4, m_corr5, m_corr6, m_corr7, m_corr8 });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DANExportSelectedAmptdCorr);
            this.OneOfNInfoListCollection.Add(infoList);
        }

        private void InitializePanel1()
        {
           
            // Each label is the Correction resource string, a space and the key's number.
            m_corr1 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 1");
            m_corr1.ButtonData = DANAmptdCorr.DANAmptCorr1;
            // All eight keys share help context 2613.
            m_corr1.HelpContext = 2613;
            m_corr1.Position = 0;
            m_corr1.Click = OnClick;

            m_corr2 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 2");
            m_corr2.ButtonData = DANAmptdCorr.DANAmptCorr2;
            m_corr2.HelpContext = 2613;
            m_corr2.Position = 1;
            m_corr2.Click = OnClick;

            m_corr3 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 3");
            m_corr3.ButtonData = DANAmptdCorr.DANAmptCorr3;
            m_corr3.HelpContext = 2613;
            m_corr3.Position = 2;
            m_corr3.Click = OnClick;

            m_corr4 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 4");
            m_corr4.ButtonData = DANAmptdCorr.DANAmptCorr4;
            m_corr4.HelpContext = 2613;
            m_corr4.Position = 3;
            m_corr4.Click = OnClick;

            m_corr5 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 5");
            m_corr5.ButtonData = DANAmptdCorr.DANAmptCorr5;
            m_corr5.HelpContext = 2613;
            m_corr5.Position = 4;
            m_corr5.Click = OnClick;

            m_corr6 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 6");
            m_corr6.ButtonData = DANAmptdCorr.DANAmptCorr6;
            m_corr6.HelpContext = 2613;
            m_corr6.Position = 5;
            m_corr6.Click = OnClick;

        }

        private void InitializePanel2()
        {
            m_corr7 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 7");
            m_corr7.ButtonData = DANAmptdCorr.DANAmptCorr7;
            m_corr7.HelpContext = 2613;
            m_corr7.Position = 0;
            m_corr7.Click = OnClick;

            m_corr8 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 8");
            m_corr8.ButtonData = DANAmptdCorr.DANAmptCorr8;
            m_corr8.HelpContext = 2613;
            m_corr8.Position = 1;
            m_corr8.Click = OnClick;
        }
        /// <summary>
        /// Shared by all eight keys: after any selection it leaves this panel through Previous.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
