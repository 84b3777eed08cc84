/*
 * Builds a two-key panel for choosing the manual method, Force Synchronous or Selected Results,
 * with the keys forming one exclusive group bound to the ManualMethod parameter. The constructor
 * creates and labels the keys, registers the group, and then may call an EventHandler passed as
 * the first constructor argument with the finished panel. Each key goes back to the previous panel
 * through a shared Click handler rather than a branch context.
 */
using NSA = Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System;
using Agilent.SA.Utils;
using Agilent.SA.Types;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.SystemInternal;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements
{
    public class ManualMethodPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Protected, so derived panels can reach the keys directly.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _forcedSync;
        protected IOneOfNSelectionSoftKeyInfo _selectedResult;

        public ManualMethodPanelInfo(IDataDictionary dic) : this(dic, null) { }

        public ManualMethodPanelInfo(IDataDictionary dic, Object[] constructorArgs) : base(dic, constructorArgs)
        {
            InitializePanel();

            HelpContext = 5530;

            // The array order is the group order, and BindParameter links the group to the
            // ManualMethod entry.
            var oneOfGroup1 = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _forcedSync, _selectedResult });
            oneOfGroup1.BindParameter = dic.SafeGet<IParameter>("ManualMethod");
            OneOfNInfoListCollection.Add(oneOfGroup1);
            // Only a non-null first argument is called, and only after the group is registered, so
            // the callback receives a complete panel.
            if (constructorArgs != null && constructorArgs.Length != 0 && constructorArgs[0] != null)
            {
                EventHandler eh = constructorArgs[0] as EventHandler;
                eh(this, EventArgs.Empty);
            }
        }

        private void InitializePanel()
        {
            _forcedSync = SoftKeyInfoFactory.CreateInstance(_forcedSync);
            _selectedResult = SoftKeyInfoFactory.CreateInstance(_selectedResult);


            // The label comes from a multi-line resource string, while Name below uses the enum's
            // GUI name, so the two texts can differ.
            _forcedSync.SetMultilineLabels(SoftpanelResources.GsmForceMethodTitle);   // set button text to multi-line text
            _forcedSync.ButtonData = GsmManualMethod.ForceSynchronous;
            // Both keys share OnClick in place of BranchContext.
            _forcedSync.Click = new EventHandler(OnClick);
            _forcedSync.Name = EnumUtils.GetGuiName(GsmManualMethod.ForceSynchronous);

            _selectedResult.SetMultilineLabels(SoftpanelResources.GsmDiscardMismatchTitle); // set button text to multi-line text
            _selectedResult.ButtonData = GsmManualMethod.SelectedResults;
            _selectedResult.Click = new EventHandler(OnClick);
            _selectedResult.Name = EnumUtils.GetGuiName(GsmManualMethod.SelectedResults);

            Add(_forcedSync);
            Add(_selectedResult);
            Title = Name = SoftpanelResources.ConfigManual;
        }


        public IOneOfNSelectionSoftKeyInfo ForcedSync
        {
            get { return this._forcedSync; }
        }
        public IOneOfNSelectionSoftKeyInfo SelectedResult
        {
            get { return this._selectedResult; }
        }

        /// <summary>
        /// Runs after either key is pressed and steps back with Previous().
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }

    }

}
