/*
 * Builds the PSD Unit soft panel with two radio keys, dBm/Hz and dBm/MHz, bound to the "PSD Unit"
 * parameter, so choosing a key writes its PowerSpectralDensityUnit value and returns to the
 * previous panel. The keys are also exposed through read-only properties. A caller may pass an
 * EventHandler as the first argument, and it runs once the panel is built, in place of the default
 * help IDs.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class PsdUnitPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// These fields are protected, so derived panels can read them, and both are created in
        /// InitializePanel and stay null before it runs.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _dBmPerHzBtn;
        protected IOneOfNSelectionSoftKeyInfo _dBmPerMHzBtn;

        public PsdUnitPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {            
        }

        public PsdUnitPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            InitializePanel();

            OneOfNInfoList radioGroup = new OneOfNInfoList(new IOneOfNSelectionInfo[]{ _dBmPerHzBtn, _dBmPerMHzBtn });
            radioGroup.BindParameter = dic.SafeGet<Keysight.SA.Data.IParameter>("PSD Unit");
            OneOfNInfoListCollection.Add(radioGroup);

            // A non-null first argument is taken as a post-creation callback and receives this
            // panel after the radio group is bound. The early return skips SetHelpIDs, so no help
            // contexts are set here on that path.
            if(args != null && args.Length > 0 && args[0] != null)
            {
                EventHandler updateAfterCreate = args[0] as EventHandler;
                updateAfterCreate(this, EventArgs.Empty);
                return;
            }

            SetHelpIDs();
        }

        private void InitializePanel()
        {
            _dBmPerHzBtn = SoftKeyInfoFactory.CreateInstance(_dBmPerHzBtn);
            _dBmPerMHzBtn = SoftKeyInfoFactory.CreateInstance(_dBmPerMHzBtn);

            _dBmPerHzBtn.ButtonStyle = ImmediateActionStyle.NoChange;
            _dBmPerHzBtn.Enabled = true;
            _dBmPerHzBtn.KeyState = SoftKeyStates.ActiveAndAvailable;
            _dBmPerHzBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.DbmPerHz);
            _dBmPerHzBtn.Name = "dBm/Hz";
            _dBmPerHzBtn.UserEnabled = false;
            _dBmPerHzBtn.Visible = true;
            // ButtonData is the enum value the radio group writes to the PSD Unit parameter when
            // this key is chosen.
            _dBmPerHzBtn.ButtonData = PowerSpectralDensityUnit.DbmPerHz;
            _dBmPerHzBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;

            _dBmPerMHzBtn.ButtonStyle = ImmediateActionStyle.NoChange;
            _dBmPerMHzBtn.Enabled = true;
            _dBmPerMHzBtn.KeyState = SoftKeyStates.ActiveAndAvailable;
            _dBmPerMHzBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.DbmPerMHz);
            _dBmPerMHzBtn.Name = "dBm/MHz";
            _dBmPerMHzBtn.UserEnabled = false;
            _dBmPerMHzBtn.Visible = true;
            _dBmPerMHzBtn.ButtonData = PowerSpectralDensityUnit.DbmPerMHz;
            _dBmPerMHzBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;

            Add(_dBmPerHzBtn);
            Add(_dBmPerMHzBtn);

            Title = ResourceCatalog.SoftpanelResources.PsdUnitTitle;
            Name = "PSD Unit";
        }

        public IOneOfNSelectionSoftKeyInfo DbmPerHz
        {
            get { return _dBmPerHzBtn; }
        }

        public IOneOfNSelectionSoftKeyInfo DbmPerMHz
        {
            get { return _dBmPerMHzBtn; }
        }

        /// <summary>
        /// This runs only on the default construction path, when no callback argument was given.
        /// </summary>
        void SetHelpIDs()
        {
            HelpContext = 6025;
            _dBmPerHzBtn.HelpContext = 6025;
            _dBmPerMHzBtn.HelpContext = 6025;
        }
    }
}
