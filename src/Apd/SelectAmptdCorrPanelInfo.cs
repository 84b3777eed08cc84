/*
 * Presents eight mutually exclusive keys, Correction 1 to 8, for picking the amplitude correction
 * used by APD import. Six keys fill the first page and two fill the second. All eight form one
 * OneOfN group bound to the ApdImportSelectedAmptdCorr enum parameter, and each key's ButtonData
 * ties it to one ApdAmptdCorr value. The shared click handler only returns to the previous panel.
 */
namespace Agilent.SA.Measurements.Apd
{
	using System;
	using System.Windows.Forms;
	
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
	using Keysight.SA.Data;
	using Agilent.SA.Graph;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.Serialize;
	using Agilent.SA.Types;

    /// <summary>
    /// APD SelectAmptdCorrPanelInfo
    /// </summary>
    public class SelectAmptdCorrPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Protected so derived panels can reach the individual keys. Each is assigned in
        /// InitializePanel1 or InitializePanel2.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_corr1;
        protected IOneOfNSelectionSoftKeyInfo m_corr2;
        protected IOneOfNSelectionSoftKeyInfo m_corr3;
        protected IOneOfNSelectionSoftKeyInfo m_corr4;
        protected IOneOfNSelectionSoftKeyInfo m_corr5;
        protected IOneOfNSelectionSoftKeyInfo m_corr6;
        protected IOneOfNSelectionSoftKeyInfo m_corr7;
        protected IOneOfNSelectionSoftKeyInfo m_corr8;

        /// <summary>
        /// APD SelectAmptdCorrPanelInfo
        /// </summary>
        /// <param name="data"></param>
        public SelectAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            this.Title = SoftpanelResources.AmptdCorr;
            this.HelpContext = 2649;

            // The call order sets page placement. Keys created before AddPageBreak land on page
            // one and those after it on page two, so reordering these calls moves keys between
            // pages.
            InitializePanel1();

            base.AddPageBreak();

            InitializePanel2();

            // The list needs all eight keys to exist already, so both initializer calls must stay
            // above this line.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_corr1, m_corr2, m_corr3, m_corr4, m_corr5, m_corr6, m_corr7, m_corr8 });

			// Binding the group to the parameter lets the group relate the selected key to the
			// parameter value through each key's ButtonData.
			oneOfNInfoList.BindParameter = (IParameter)this._dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportSelectedAmptdCorr);
            
            base.OneOfNInfoListCollection.Add(oneOfNInfoList);            
        }

        private void InitializePanel1()
        {
            // first page of softkeys
            this.m_corr1 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 1");
            // Labels are built by appending the number to the Correction resource, and the
            // ButtonData member carries the same number, e.g. " 3" pairs with Cor_3.
            this.m_corr1.ButtonData = ApdAmptdCorr.Cor_1;
            this.m_corr1.Position = 0;
            this.m_corr1.Click = new EventHandler(this.OnClick);

            this.m_corr2 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 2");
            this.m_corr2.ButtonData = ApdAmptdCorr.Cor_2;
            this.m_corr2.Position = 1;
            this.m_corr2.Click = new EventHandler(this.OnClick);

            this.m_corr3 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 3");
            this.m_corr3.ButtonData = ApdAmptdCorr.Cor_3;
            this.m_corr3.Position = 2;
            this.m_corr3.Click = new EventHandler(this.OnClick);

            this.m_corr4 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 4");
            this.m_corr4.ButtonData = ApdAmptdCorr.Cor_4;
            this.m_corr4.Position = 3;
            this.m_corr4.Click = new EventHandler(this.OnClick);

            this.m_corr5 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 5");
            this.m_corr5.ButtonData = ApdAmptdCorr.Cor_5;
            this.m_corr5.Position = 4;
            this.m_corr5.Click = new EventHandler(this.OnClick);

            this.m_corr6 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 6");
            this.m_corr6.ButtonData = ApdAmptdCorr.Cor_6;
            this.m_corr6.Position = 5;
            this.m_corr6.Click = new EventHandler(this.OnClick);
        }

        private void InitializePanel2()
        {
            // second page of softkeys
            this.m_corr7 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 7");
            this.m_corr7.ButtonData = ApdAmptdCorr.Cor_7;
            // Position is 0 again because positions restart on the second page.
            this.m_corr7.Position = 0;
            this.m_corr7.Click = new EventHandler(this.OnClick);

            this.m_corr8 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Correction + " 8");
            this.m_corr8.ButtonData = ApdAmptdCorr.Cor_8;
            this.m_corr8.Position = 1;
            this.m_corr8.Click = new EventHandler(this.OnClick);
        }

		private void OnClick(Object sender, EventArgs e)
		{
			// Every correction key shares this handler. The choice itself is not written here, and
			// the handler just steps back to the panel that opened this one.
			this.Previous();
		}
    }
}
