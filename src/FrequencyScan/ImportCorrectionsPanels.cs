using Agilent.SA.Application;
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Common;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Soft panel for importing limit lines: a branch key opens the limit selector, and two
    /// mutually exclusive keys choose whether import starts in the user or the preloaded directory.
    /// </summary>
    public class ImportLimitLinesPanelInfo : SoftPanelInfo
    {
        protected IBranchSoftKeyInfo m_selectLimit;
        protected IOneOfNSelectionSoftKeyInfo m_user;
        protected IOneOfNSelectionSoftKeyInfo m_preloaded;

        /// <summary> Constructor of ImportLimitLinesSoftPanelInfo
        /// Use this constructor to define a soft panel, and the associated softkeys.
        /// @param  data
        /// The dictionary that contains the intstrument wide parameter objects.
        /// This should be passed in by the instrument framework automatically;.
        /// it does not refer to any particular SoftPanel instance;.
        /// <br><br> <b>Note:</b> When defining the SoftPanel constructor, it should have.
        /// this same signature, i.e., it has only a IDataDictionary parameter, since this.
        /// constructor is called through reflection.
        /// </summary>
        public ImportLimitLinesPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ImportLimitLinesPanelInfo";
            Title = ResourceCatalog.SoftpanelResources.Limit;
            HelpContext = 32020;

            //break into child panels and set soft key properties on the child panels
            this.m_selectLimit = this.AddBranchKey(BranchStyle.ShowOneBranch, ResourceCatalog.SoftpanelResources.SelectLimit, null, null);
            // The branch opens SelectLimitLinesPanelInfo, which writes the chosen limit into the
            // same parameter that OnActiveContext reads back.
            this.m_selectLimit.BranchContext = new SoftPanelActivationInfo(typeof(SelectLimitLinesPanelInfo));
            this.m_selectLimit.Position = 0;
            this.m_selectLimit.HelpContext = 32020;

            // Positions 0 to 2 fix the key order on the panel, so changing one Position means
            // checking the others for clashes.
            m_user = this.AddOneOfnSelectionKey(ImmediateActionStyle.SupplementalWithMarkForInactive, ResourceCatalog.SoftpanelResources.Limit);
            m_user.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UserInBracket);
            // ButtonData is the enum value the one-of-N list writes to the bound directory
            // parameter when this key is pressed.
            m_user.ButtonData = DefaultDirectory.User;
            // A key that is disabled because its directory is missing explains itself through
            // OnDisabledClick instead of staying silent.
            m_user.DisabledClick = OnDisabledClick;
            m_user.Position = 1;
            m_user.HelpContext = 32087;

            m_preloaded = this.AddOneOfnSelectionKey(ImmediateActionStyle.MarkAsInactive, ResourceCatalog.SoftpanelResources.PreloadedLimits);
            m_preloaded.ButtonData = DefaultDirectory.Preload;
            m_preloaded.DisabledClick = OnDisabledClick;
            m_preloaded.Position = 2;
            m_preloaded.HelpContext = 32087;

            //set the application data that is being manipulated by this panel
            OneOfNInfoList List = new OneOfNInfoList(m_user, m_preloaded);
            // Binding both directory keys to one enum parameter keeps exactly one of them marked,
            // and keeps the panel in step when the parameter changes elsewhere.
            List.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Limit Def Directory");
            this.OneOfNInfoListCollection.Add(List);

            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Refreshes the branch key's label each time the panel becomes active, so it shows the
        /// current selection even if it was changed remotely.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // The enum value is zero based but the keys are labelled from 1, so a stored 0 is
            // shown as "1" to match the "Limit 1" key.
            m_selectLimit.SupplementalText = (((int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedLimit).Value) + 1).ToString();
        }

        /// <summary>
        /// Posts a Settings_Conflict error saying the directory does not exist.
        /// </summary>
        private void OnDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.Settings_Conflict, ResourceCatalog.files.Common.CommonResources.DirectoryNotExist);
        }

    }

    /// <summary>
    /// Soft panel for importing amplitude corrections, laid out like ImportLimitLinesPanelInfo with
    /// the correction selector and the user and preloaded directory keys.
    /// </summary>
    public class ImportAmptdCorrPanelInfo : SoftPanelInfo
    {
        private IBranchSoftKeyInfo m_selectAmptdCorr;
        private IOneOfNSelectionSoftKeyInfo m_user;
        private IOneOfNSelectionSoftKeyInfo m_preloaded;

        /// <summary> Constructor of ImportAmptdCorrSoftPanelInfo
        /// Use this constructor to define a soft panel, and the associated softkeys.
        /// @param  data
        /// The dictionary that contains the intstrument wide parameter objects.
        /// This should be passed in by the instrument framework automatically;.
        /// it does not refer to any particular SoftPanel instance;.
        /// <br><br> <b>Note:</b> When defining the SoftPanel constructor, it should have.
        /// this same signature, i.e., it has only a IDataDictionary parameter, since this.
        /// constructor is called through reflection.
        /// </summary>
        public ImportAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ImportAmptdCorrPanelInfo";
            Title = ResourceCatalog.SoftpanelResources.Correction;
            HelpContext = 2649;

            // These instances are replaced by the Add*Key calls below, so the keys that are
            // actually displayed are always the ones returned by those calls.
            m_selectAmptdCorr = SoftKeyInfoFactory.CreateInstance(m_selectAmptdCorr);
            m_user = SoftKeyInfoFactory.CreateInstance(m_user);
            m_preloaded = SoftKeyInfoFactory.CreateInstance(m_preloaded);

            //break into child panels and set soft key properties on the child panels
            m_selectAmptdCorr = this.AddBranchKey(BranchStyle.SupplementalOnBranchedPanel, ResourceCatalog.SoftpanelResources.SelectCorrection, null, null);
            m_selectAmptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(SelectAmptdCorrPanelInfo));
            m_selectAmptdCorr.Position = 0;
            m_selectAmptdCorr.HelpContext = 2649;

            m_user = this.AddOneOfnSelectionKey(ImmediateActionStyle.SupplementalWithMarkForInactive, ResourceCatalog.SoftpanelResources.Correction);
            m_user.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UserInBracket);
            m_user.ButtonData = DefaultDirectory.User;
            m_user.DisabledClick = OnDisabledClick;
            m_user.Position = 1;
            m_user.HelpContext = 32086;

            // Unlike the limit panel, the preloaded key here also shows supplemental text.
            m_preloaded = this.AddOneOfnSelectionKey(ImmediateActionStyle.SupplementalAndMarkAsInactive, ResourceCatalog.SoftpanelResources.PreloadedCorrections);
            m_preloaded.ButtonData = DefaultDirectory.Preload;
            m_preloaded.DisabledClick = OnDisabledClick;
            m_preloaded.Position = 2;
            m_preloaded.HelpContext = 32086;

            //set the application data that is being manipulated by this panel
            OneOfNInfoList List = new OneOfNInfoList(m_user, m_preloaded);
            List.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory");
            this.OneOfNInfoListCollection.Add(List);

            ActiveContext += OnActiveContext;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // No +1 is added here, unlike the limit panel, so the label shows the raw enum value;
            // if the correction enum is zero based, "Correction 1" would appear as "0".
            m_selectAmptdCorr.SupplementalText = ((int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedAmptdCorr).Value).ToString();
        }

        private void OnDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.Settings_Conflict, ResourceCatalog.files.Common.CommonResources.DirectoryNotExist);
        }
    }

    /// <summary>
    /// Picks one of six limit lines; each click writes the choice and then returns to the parent
    /// panel.
    /// </summary>
    public class SelectLimitLinesPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_limit1;
        protected IOneOfNSelectionSoftKeyInfo m_limit2;
        protected IOneOfNSelectionSoftKeyInfo m_limit3;
        protected IOneOfNSelectionSoftKeyInfo m_limit4;
        protected IOneOfNSelectionSoftKeyInfo m_limit5;
        protected IOneOfNSelectionSoftKeyInfo m_limit6;

        /// <summary> Constructor of SelectLimitLinesSoftPanelInfo
        /// Use this constructor to define a soft panel, and the associated softkeys.
        /// @param  data
        /// The dictionary that contains the intstrument wide parameter objects.
        /// This should be passed in by the instrument framework automatically;.
        /// it does not refer to any particular SoftPanel instance;.
        /// <br><br> <b>Note:</b> When defining the SoftPanel constructor, it should have.
        /// this same signature, i.e., it has only a IDataDictionary parameter, since this.
        /// constructor is called through reflection.
        /// </summary>
        public SelectLimitLinesPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "SelectLimitLinesPanelInfo";
            Title = ResourceCatalog.SoftpanelResources.Limit;
            HelpContext = 32020;

            // Each key's ButtonData must match the LimitLines value in the bound enum, and the
            // number in its label is what the parent panel's supplemental text displays.
            m_limit1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Limit + " 1");
            m_limit1.ButtonData = LimitLines.Limit1;
            m_limit1.Position = 0;
            m_limit1.Click = OnClick;

            m_limit2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Limit + " 2");
            m_limit2.ButtonData = LimitLines.Limit2;
            m_limit2.Position = 1;
            m_limit2.Click = OnClick;

            m_limit3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Limit + " 3");
            m_limit3.ButtonData = LimitLines.Limit3;
            m_limit3.Position = 2;
            m_limit3.Click = OnClick;

            m_limit4 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Limit + " 4");
            m_limit4.ButtonData = LimitLines.Limit4;
            m_limit4.Position = 3;
            m_limit4.Click = OnClick;

            m_limit5 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Limit + " 5");
            m_limit5.ButtonData = LimitLines.Limit5;
            m_limit5.Position = 4;
            m_limit5.Click = OnClick;

            m_limit6 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Limit + " 6");
            m_limit6.ButtonData = LimitLines.Limit6;
            m_limit6.Position = 5;
            m_limit6.Click = OnClick;

            //set the application data that is being manipulated by this panel
            OneOfNInfoList List = new OneOfNInfoList(m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6);
            // This is the same parameter ImportLimitLinesPanelInfo reads when it becomes active.
            List.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedLimit);
            this.OneOfNInfoListCollection.Add(List);
        }

        /// <summary>
        /// Returns to the import panel straight after a choice, so the updated selection shows on
        /// its branch key.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }


    /// <summary>
    /// Picks one of eight amplitude corrections. They are spread over two pages because a page
    /// holds six keys.
    /// </summary>
    public class SelectAmptdCorrPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_corr1;
        protected IOneOfNSelectionSoftKeyInfo m_corr2;
        protected IOneOfNSelectionSoftKeyInfo m_corr3;
        protected IOneOfNSelectionSoftKeyInfo m_corr4;
        protected IOneOfNSelectionSoftKeyInfo m_corr5;
        protected IOneOfNSelectionSoftKeyInfo m_corr6;
        protected IOneOfNSelectionSoftKeyInfo m_corr7;
        protected IOneOfNSelectionSoftKeyInfo m_corr8;        
        
        /// <summary> Constructor of SelectAmptdCorrSoftPanelInfo
        /// Use this constructor to define a soft panel, and the associated softkeys.
        /// @param  data
        /// The dictionary that contains the intstrument wide parameter objects.
        /// This should be passed in by the instrument framework automatically;.
        /// it does not refer to any particular SoftPanel instance;.
        /// <br><br> <b>Note:</b> When defining the SoftPanel constructor, it should have.
        /// this same signature, i.e., it has only a IDataDictionary parameter, since this.
        /// constructor is called through reflection.
        /// </summary>
        public SelectAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "SelectAmptdCorrPanelInfo";
            Title = ResourceCatalog.SoftpanelResources.AmptdCorr;
            HelpContext = 2649;

            // The page break must sit between the two initialisers, so that corrections 7 and 8
            // start a new page at Position 0.
            InitializePanel1();
            this.AddPageBreak();
            InitializePanel2();

            // This runs after both pages are built, because the list needs all eight keys to be
            // non-null.
            OneOfNInfoList List = new OneOfNInfoList(m_corr1, m_corr2, m_corr3, m_corr4, m_corr5, m_corr6, m_corr7, m_corr8);
            List.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedAmptdCorr);
            this.OneOfNInfoListCollection.Add(List);
        }

        private void InitializePanel1()
        {
            m_corr1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 1");
            m_corr1.ButtonData = AmptdCorr.Corr1;
            m_corr1.Position = 0;
            m_corr1.Click = OnClick;

            m_corr2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 2");
            m_corr2.ButtonData = AmptdCorr.Corr2;
            m_corr2.Position = 1;
            m_corr2.Click = OnClick;

            m_corr3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 3");
            m_corr3.ButtonData = AmptdCorr.Corr3;
            m_corr3.Position = 2;
            m_corr3.Click = OnClick;

            m_corr4 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 4");
            m_corr4.ButtonData = AmptdCorr.Corr4;
            m_corr4.Position = 3;
            m_corr4.Click = OnClick;

            m_corr5 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 5");
            m_corr5.ButtonData = AmptdCorr.Corr5;
            m_corr5.Position = 4;
            m_corr5.Click = OnClick;

            m_corr6 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 6");
            m_corr6.ButtonData = AmptdCorr.Corr6;
            m_corr6.Position = 5;
            m_corr6.Click = OnClick;
        }

        /// <summary>
        /// Positions restart at 0 here because these keys are placed on the second page.
        /// </summary>
        private void InitializePanel2()
        {
            m_corr7 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 7");
            m_corr7.ButtonData = AmptdCorr.Corr7;
            m_corr7.Position = 0;
            m_corr7.Click = OnClick;

            m_corr8 = this.AddOneOfnSelectionKey(ImmediateActionStyle.JustClick, ResourceCatalog.SoftpanelResources.Correction  + " 8");
            m_corr8.ButtonData = AmptdCorr.Corr8;
            m_corr8.Position = 1;
            m_corr8.Click = OnClick;
        }

        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
