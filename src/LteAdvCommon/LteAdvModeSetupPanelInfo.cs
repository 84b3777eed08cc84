/*
 * Builds the LTE-Advanced mode setup panel and chooses the TDD or FDD preset panel from the parent
 * dictionary's name. For FDD, the Predefined Params key is enabled only while the link direction
 * is Uplink, and LinkType_ValueChanged keeps it in step with later changes. For TDD the key stays
 * enabled.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Common;
using Agilent.SA.CommonInterfaces;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.LteAdvCommon
{
    /// <summary>
    /// The SoftPanelInfo class to contain app-specific Mode level soft panels.
    /// </summary>
    public class LteAdvModeSetupPanelInfo : ModeSetupPanelBaseInfo
    {
        private bool _isTDD;
        /// <summary>
        /// Kept as a field so LinkType_ValueChanged can update its Enabled state.
        /// </summary>
        private IBranchSoftKeyInfo _predefineParamsKey;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">data dictionary</param>
        public LteAdvModeSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data, null, true, true, false)
        {

        }

        /// <summary>
        /// Initialize component.
        /// </summary>
        protected override void InitializeComponent()
        {
            _isTDD = _dataDictionary.Parent.Name == "LTEADVTDD";
            // Software key initializations
            base.InitializeComponent();

            HelpContext = 53021;
            Remove(GlobalSettingsKey);
            Remove(RestoreModeDefaultsKey);

            // Add Link type soft key and bind with the Direction enum data
            IRotarySoftKeyInfo linkTypeKey = AddRotaryKey(RotaryStyle.EnumButton, LteAdvResources.Direction);
            var _demodLinkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            linkTypeKey.SelectedEnumParameter = _demodLinkType;
            linkTypeKey.HelpContext = 940452;

            if (_isTDD)
            {
                IBranchSoftKeyInfo presetToStdKey = AddBranchKey(BranchStyle.Standard, LteAdvResources.PresetToStd);
                presetToStdKey.Position = 1;
                presetToStdKey.BranchContext = new SoftPanelActivationInfo(typeof(TddPresetToStandardPanel));
                presetToStdKey.HelpContext = 53022;
            }
            else
            {
                IBranchSoftKeyInfo presetToStdKey = AddBranchKey(BranchStyle.Standard, LteAdvResources.PresetToStd);
                presetToStdKey.Position = 1;
                presetToStdKey.BranchContext = new SoftPanelActivationInfo(typeof(FddPresetToStandardPanel));
                presetToStdKey.HelpContext = 53022;
            }

            // Add Carrier Setup key
            IBranchSoftKeyInfo setupKey = AddBranchKey(BranchStyle.Standard, LteAdvResources.CCSetup);
            setupKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierSetupPanelInfo), _isTDD);
            setupKey.Position = 2;
            setupKey.HelpContext = 53009;

            // Add Predefined Params Setup key
            _predefineParamsKey = AddBranchKey(BranchStyle.Standard, LteAdvResources.PredefinedParams);
            _predefineParamsKey.BranchContext = new SoftPanelActivationInfo(typeof(PredefinedParameterPanelInfo), true);
            _predefineParamsKey.Position = 3;
            _predefineParamsKey.HelpContext = 940456;
            _predefineParamsKey.Enabled = _isTDD || (LteLinkType)_demodLinkType.Value == LteLinkType.Uplink;
            if (!_isTDD) AddEventInfo(_demodLinkType, LinkType_ValueChanged, "AfterValueChanged", true);

            GlobalSettingsKey.Position = 5;
            Add(GlobalSettingsKey);

            AddPageBreak();
            IBranchSoftKeyInfo intermodBtn = AddBranchKey(BranchStyle.Reset, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Intermod);
            intermodBtn.BranchContext = new SoftPanelActivationInfo(typeof(LteAdvIntermodPanelInfo));

            RestoreModeDefaultsKey.Position = 5;
            Add(RestoreModeDefaultsKey);
        }

        private void LinkType_ValueChanged(object sender, EventArgs e)
        {
            var _demodLinkType = sender as IEnumParameter;
            // TDD is not checked here because this handler is registered only when the mode is not
            // TDD.
            _predefineParamsKey.Enabled = (LteLinkType)_demodLinkType.Value == LteLinkType.Uplink;
        }
    }
}
