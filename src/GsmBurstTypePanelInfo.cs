/*
 * Builds the GSM Burst Type soft panel, a one-of-N selection over Sync, Access, Normal, HSR and
 * Mixed keys, each carrying its GsmBurstType value as button data and all loaded from one resource
 * set. The group is bound to the dictionary's "BurstType" parameter through a OneOfNInfoList. The
 * HSR and Mixed keys are added to the panel only when "Edge Evo Enable" is true at construction.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements
{
    class GsmBurstTypePanelInfo : SoftPanelInfo
    {        
        #region Member Variables
        IOneOfNSelectionSoftKeyInfo _syncButton;
        IOneOfNSelectionSoftKeyInfo _accessButton;
        IOneOfNSelectionSoftKeyInfo _normalButton;
        IOneOfNSelectionSoftKeyInfo _hsrButton;
        IOneOfNSelectionSoftKeyInfo _mixedButton;
        #endregion


        #region Construction

        public GsmBurstTypePanelInfo(IDataDictionary dic)
            :base(dic)
        {
            InitializePanel();
            // All five keys go into the one-of-N list, even when HSR and Mixed were not added to
            // the panel.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(_syncButton, _accessButton, _normalButton, _hsrButton, _mixedButton);
            oneOfNList.BindParameter = dic.SafeGet<IParameter>("BurstType");
            OneOfNInfoListCollection.Add(oneOfNList);
        }
        #endregion

        #region Initialization Methods

        /// <summary>
        /// Create and Initialize the SoftPanel, using lists
        /// </summary>
        private void InitializePanel()
        {
            _morePageAuto = false;

            ResourceManager manager = new System.Resources.ResourceManager(
                "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmBurstTypePanelInfo",
                Assembly.GetExecutingAssembly());

            _syncButton = SoftKeyInfoFactory.CreateInstance(_syncButton);
            _accessButton = SoftKeyInfoFactory.CreateInstance(_accessButton);
            _normalButton = SoftKeyInfoFactory.CreateInstance(_normalButton);
            _hsrButton = SoftKeyInfoFactory.CreateInstance(_hsrButton);
            _mixedButton = SoftKeyInfoFactory.CreateInstance(_mixedButton);

            // Resource loading must come before InitializeSofkeyInfo, which copies LabelText1 into
            // Name and then sets KeyState, Enabled and HelpContext, replacing any values the
            // resources gave them.
            _syncButton.SetPropertiesFromResource("GsmBurstType.Sync.", manager);
            _accessButton.SetPropertiesFromResource("GsmBurstType.Access.", manager);
            _normalButton.SetPropertiesFromResource("GsmBurstType.Normal.", manager);
            _hsrButton.SetPropertiesFromResource("GsmBurstType.Hsr.", manager);
            _mixedButton.SetPropertiesFromResource("GsmBurstType.Mixed.", manager);

            InitializeSofkeyInfo(_syncButton, GsmBurstType.Sync, ImmediateActionStyle.RightArrow);
            InitializeSofkeyInfo(_accessButton, GsmBurstType.Access, ImmediateActionStyle.RightArrow);
            InitializeSofkeyInfo(_normalButton, GsmBurstType.Normal, ImmediateActionStyle.RightArrow);
            // HSR alone uses the Checkmark style; the other four keys use RightArrow.
            InitializeSofkeyInfo(_hsrButton, GsmBurstType.Hsr, ImmediateActionStyle.Checkmark);
            InitializeSofkeyInfo(_mixedButton, GsmBurstType.Mixed, ImmediateActionStyle.RightArrow);

            IBooleanParameter evoEnable = _dataDictionary.SafeGet<IBooleanParameter>("Edge Evo Enable");

            Add(_syncButton);
            Add(_accessButton);
            Add(_normalButton);
            // Evaluated once, during construction, so changing the enable parameter later does not
            // add or remove these two keys on this panel instance.
            if (evoEnable.Value == true)
            {
                Add(_hsrButton);
                Add(_mixedButton);
            }
            Title = SoftpanelResources.BurstType;
            Name = Title;
            HelpContext = 5517;
        }

        /// <summary>
        /// Initialize the SoftKeyInfo to standard button
        /// </summary>
        /// <param name="info"></param>
        private void InitializeSofkeyInfo(IOneOfNSelectionSoftKeyInfo info, GsmBurstType val, ImmediateActionStyle style)
        {
            info.ButtonStyle = style;
            info.ButtonData = val;
            info.Enabled = true;

            info.KeyState = SoftKeyStates.None;
            info.Name = info.LabelText1;
            // Choosing any burst type branches back to the previous panel.
            info.BranchContext = ReturnToPrevious;
            // Every key shares the panel's own help context, 5517, rather than having its own.
            info.HelpContext = 5517;
            info.UserEnabled = true;
            info.Visible = true;
        }
        #endregion
    }
}
