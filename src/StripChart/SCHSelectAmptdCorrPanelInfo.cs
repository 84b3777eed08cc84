/*
 * Builds a two-page panel of eight keys that choose which amplitude correction slot is imported.
 * Keys 1 to 6 go on the first page and keys 7 and 8 on the second, with a page break between them.
 * All eight then join one one-of-N group bound to SCHImportSelectedAmptdCorr, so a press stores
 * that key's SCHAmptdCorr value and returns to the previous panel. The same parameter feeds the
 * labels in SCHImportAmptdCorrPanelInfo and StripChartImportDataPanelInfo, and it gives the slot
 * passed when importing.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Instrument;
using Agilent.SA.Kernel;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;
#endregion

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Softkeyinfo class for SCH Select AmptdCorr soft panel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SCHSelectAmptdCorrPanelInfo : SoftPanelInfo
    {
        #region Private and Protected Fields
        /// <summary>
        /// corr 1
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr1;

        /// <summary>
        /// corr 2
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr2;

        /// <summary>
        /// corr 3
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr3;

        /// <summary>
        /// corr 4
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr4;

        /// <summary>
        /// corr 5
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr5;

        /// <summary>
        /// corr 6
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr6;

        /// <summary>
        ///  corr 7
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr7;

        /// <summary>
        ///  corr 8
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr8;

        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public SCHSelectAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {

            ResourceManager resManager = new ResourceManager(typeof(StripChartImportDataPanelInfo));
            Name = "SCHSelectAmptdCorrPanelInfo";
            Title = SoftpanelResources.AmptdCorr;
            HelpContext = 2649;

            // The order matters: keys added before AddPageBreak land on page one and keys added
            // after it land on page two, so swapping these calls would move the keys.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();

            // The group is built only after both initializers have run, because until then the
            // eight fields are still null.
            OneOfNInfoList infoList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_corr1, m_corr2, m_corr3, m_corr4, m_corr5, m_corr6, m_corr7, m_corr8 });
            // Binding to SCHImportSelectedAmptdCorr makes the key whose ButtonData equals the
            // parameter's value show as selected when the panel opens.
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SCHImportSelectedAmptdCorr);
            this.OneOfNInfoListCollection.Add(infoList);
        }

        /// <summary>
        /// Initialize panel 1
        /// </summary>
        private void InitializePanel1()
        {
            // Corr 1
            m_corr1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 1");
            // The group writes this value into SCHImportSelectedAmptdCorr, and OnClickOpen later
            // passes it as an integer slot index.
            m_corr1.ButtonData = SCHAmptdCorr.Corr1;
            m_corr1.Position = 0;
            m_corr1.Click += OnClick;

            // Corr 2
            m_corr2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 2");
            m_corr2.ButtonData = SCHAmptdCorr.Corr2;
            m_corr2.Position = 1;
            m_corr2.Click += OnClick;

            // Corr 3
            m_corr3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 3");
            m_corr3.ButtonData = SCHAmptdCorr.Corr3;
            m_corr3.Position = 2;
            m_corr3.Click += OnClick;

            // Corr 4
            m_corr4 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 4");
            m_corr4.ButtonData = SCHAmptdCorr.Corr4;
            m_corr4.Position = 3;
            m_corr4.Click += OnClick;

            // Corr 5
            m_corr5 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 5");
            m_corr5.ButtonData = SCHAmptdCorr.Corr5;
            m_corr5.Position = 4;
            m_corr5.Click += OnClick;

            // Corr 6
            m_corr6 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 6");
            m_corr6.ButtonData = SCHAmptdCorr.Corr6;
            m_corr6.Position = 5;
            // Positions 0 to 5 fill the six places on the first page.
            m_corr6.Click += OnClick;
        }

        /// <summary>
        /// Initialize panel 2
        /// </summary>
        private void InitializePanel2()
        {
            // Corr 7
            m_corr7 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 7");
            m_corr7.ButtonData = SCHAmptdCorr.Corr7;
            // Position restarts at 0 because this is the first key on the second page.
            m_corr7.Position = 0;
            m_corr7.Click += OnClick;

            // Corr 8
            m_corr8 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Correction + " 8");
            m_corr8.ButtonData = SCHAmptdCorr.Corr8;
            m_corr8.Position = 1;
            m_corr8.Click += OnClick;
        }
        #endregion
        #region Public Functions
        #endregion

        #region Protected and Private Functions
        private void OnClick(object sender, EventArgs e)
        {
            // Every correction key uses this handler, so any choice closes the panel at once.
            Previous();
        }
        #endregion
    }
}
