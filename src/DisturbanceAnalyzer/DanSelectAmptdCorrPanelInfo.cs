/*
 * Builds a two-page soft panel of eight mutually exclusive keys, Correction 1 to Correction 8, for
 * choosing which imported amplitude correction is selected. InitializePanel1 adds keys 1 to 6 at
 * positions 0 to 5, the constructor then adds a page break, and InitializePanel2 adds keys 7 and 8
 * at positions 0 and 1. All eight keys go into one OneOfNInfoList bound to the
 * DANImportSelectedAmptdCorr enum parameter, so they form a single choice across both pages. Every
 * key returns to the previous panel when pressed.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Panel info for available amplitude correction selection.
    /// </summary>
    public class DanSelectAmptdCorrPanelInfo : SoftPanelInfo
    {
        #region data

        #region controls

        /// <summary>
        /// One field per correction slot; each is assigned in InitializePanel1 or InitializePanel2
        /// and must be set before the constructor builds the selection list.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr1;
        protected IOneOfNSelectionSoftKeyInfo m_corr2;
        protected IOneOfNSelectionSoftKeyInfo m_corr3;
        protected IOneOfNSelectionSoftKeyInfo m_corr4;                        
        protected IOneOfNSelectionSoftKeyInfo m_corr5;
        protected IOneOfNSelectionSoftKeyInfo m_corr6;
        protected IOneOfNSelectionSoftKeyInfo m_corr7;
        protected IOneOfNSelectionSoftKeyInfo m_corr8;
        #endregion

        #endregion


        #region constructor

        /// <summary>
        /// Constructor for DanSelectAmptdCorrPanelInfo class.
        /// </summary>
        /// <param name="data">data dictionary for the data.</param>
        public DanSelectAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            this.Name = "ImportAmptdCorrPanel";
            this.Title = SoftpanelResources.AmptdCorr;
            // The order of these three calls sets the paging: keys added before AddPageBreak land
            // on the first page and keys added after it on the second, which is why
            // InitializePanel2 starts its positions again at 0.
            this.InitializePanel1();
            this.AddPageBreak();
            this.InitializePanel2();

            // The list is built only after both initialisers have run, so none of the eight fields
            // is still unassigned here; their array order follows the slot numbers.
            OneOfNInfoList charInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_corr1, m_corr2, m_corr3, m_corr4, m_corr5, m_corr6, m_corr7, m_corr8});
            charInfoList.BindParameter = (IParameter)this._dataDictionary.SafeGet<IEnumParameter>(NameStrings.DANImportSelectedAmptdCorr);
            this.OneOfNInfoListCollection.Add(charInfoList);
        }
        #endregion

        #region function members
        /// <summary>
        /// Each label is the localized Correction text followed by the slot number, e.g. Correction
        /// 1. Slot n gets ButtonData DANAmptdCorrn and position n - 1, so slot 6 sits at position
        /// 5, the last key on this page.
        /// </summary>
        private void InitializePanel1()
        {
            // Create the soft buttons.
            m_corr1 = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 1");
            // ButtonData links the key to its DANAmptdCorr value in the bound parameter; e.g.
            // Correction 3 below carries DANAmptdCorr3 at position 2.
            m_corr1.ButtonData = DANAmptdCorr.DANAmptdCorr1;
            m_corr1.Position = 0;
            m_corr1.Click += new System.EventHandler(this.OnClick);

            m_corr2 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 2");
            m_corr2.ButtonData = DANAmptdCorr.DANAmptdCorr2;
            m_corr2.Position = 1;
            m_corr2.Click += new System.EventHandler(this.OnClick);

            m_corr3 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 3");
            m_corr3.ButtonData = DANAmptdCorr.DANAmptdCorr3;
            m_corr3.Position = 2;
            m_corr3.Click += new System.EventHandler(this.OnClick);

            m_corr4 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 4");
            m_corr4.ButtonData = DANAmptdCorr.DANAmptdCorr4;
            m_corr4.Position = 3;
            m_corr4.Click += new System.EventHandler(this.OnClick);

            m_corr5 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 5");
            m_corr5.ButtonData = DANAmptdCorr.DANAmptdCorr5;
            m_corr5.Position = 4;
            m_corr5.Click += new System.EventHandler(this.OnClick);

            m_corr6 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 6");
            m_corr6.ButtonData = DANAmptdCorr.DANAmptdCorr6;
            m_corr6.Position = 5;
            m_corr6.Click += new System.EventHandler(this.OnClick);
        }

        /// <summary>
        /// Holds the last two slots on the page after the break; positions restart at 0 there, so
        /// Correction 7 is the first key and Correction 8 the second.
        /// </summary>
        private void InitializePanel2()
        {
            m_corr7 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 7");
            m_corr7.ButtonData = DANAmptdCorr.DANAmptdCorr7;
            m_corr7.Position = 0;
            m_corr7.Click += new System.EventHandler(this.OnClick);

            m_corr8 = this.AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 8");
            m_corr8.ButtonData = DANAmptdCorr.DANAmptdCorr8;
            m_corr8.Position = 1;
            m_corr8.Click += new System.EventHandler(this.OnClick);
        }

        /// <summary>
        /// Shared by all eight keys, so any selection immediately returns to the panel that opened
        /// this one.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e)
        {
            base.Previous();
        }
        #endregion
    }
}
