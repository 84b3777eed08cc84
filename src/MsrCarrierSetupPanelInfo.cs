/*
 * Builds the Carrier Setup soft-key panel. Five keys are created, given common defaults and a help
 * context id, then labelled, bound and placed at positions 0 through 4. Carriers edits the
 * NumOfCarriers integer, and two keys branch to the carrier configuration and preset panels.
 * Carrier Allocation branches to its own panel and shows the CarrierAllocation enum, and the last
 * key runs an action looked up in the data dictionary. All binding happens once in the
 * constructor, while the click handler reads the dictionary again on each press.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Msr;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    public class MsrCarrierSetupPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo CarriersKey { get; set; }
        private IBranchSoftKeyInfo ConfigCarriersKey { get; set; }
        private IOneOfNBranchSoftKeyInfo CarrierAllocationKey { get; set; }
        private IBranchSoftKeyInfo CarrierConfPresetsKey { get; set; }
        private IImmediateActionSoftKeyInfo ApplyToMeasOffsLimitKey { get; set; }
        private IIntParameter Carriers { get; set; }

        /// <summary>
        /// Constructor for a Soft panel info. Needs IDataDictionary so that it can bind
        /// </summary>
        public MsrCarrierSetupPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// Constructor for a Soft panel info. Needs IDataDictionary so that it can bind
        /// </summary>
        /// <param name="args">Arguments required to be sent to parent panel</param>
        public MsrCarrierSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Title = "Carrier Setup";
            HelpContext = 45008;

            // With no dictionary the panel keeps only its title and help context. No keys are
            // created or added, so every key property stays null.
            if (dic == null)
                return;

            Carriers = dic.SafeGet<IIntParameter>("NumOfCarriers");

            // Each key comes from the factory, given its own still-unassigned property, and is
            // cast to the interface the panel configures. This must come before
            // InitializeSoftkeyInfo and the label setup below, which write to the returned
            // objects.
            CarriersKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(CarriersKey);
            ConfigCarriersKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(ConfigCarriersKey);
            CarrierAllocationKey = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(CarrierAllocationKey);
            CarrierConfPresetsKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(CarrierConfPresetsKey);
            ApplyToMeasOffsLimitKey = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(ApplyToMeasOffsLimitKey);

            InitializeSoftkeyInfo(CarriersKey, 45009);
            InitializeSoftkeyInfo(ConfigCarriersKey, 45010);
            InitializeSoftkeyInfo(CarrierAllocationKey, 45087);
            InitializeSoftkeyInfo(CarrierConfPresetsKey, 45020);
            InitializeSoftkeyInfo(ApplyToMeasOffsLimitKey, 45078);

            // Carriers
            CarriersKey.SelectedDataParameter = Carriers;
            CarriersKey.LabelText1 = "Carriers";
            CarriersKey.ButtonStyle = ActiveFunctionStyle.Default;
            CarriersKey.Position = 0;

            // Config Carriers
            ConfigCarriersKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrConfigCarriersPanelInfo));
            ConfigCarriersKey.LabelText1 = "Configure";
            ConfigCarriersKey.LabelText2 = "Carriers";
            ConfigCarriersKey.ButtonStyle = BranchStyle.Large;
            ConfigCarriersKey.Position = 1;

            // Carrier Allocation
            CarrierAllocationKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrCarrierAllocationPanelInfo), new object[] { });
            CarrierAllocationKey.LabelText1 = "Carrier";
            CarrierAllocationKey.LabelText2 = "Allocation";
            CarrierAllocationKey.ButtonStyle = OneOfNBranchStyle.Large;
            // The allocation entry is read with an as cast, so an entry of another type leaves the
            // key with a null enum parameter instead of throwing a cast exception.
            var carrierSelection = _dataDictionary.SafeGet("CarrierAllocation") as IEnumParameter;
            CarrierAllocationKey.SelectedEnumParameter = carrierSelection;
            CarrierAllocationKey.Position = 2;

            // Carrier Presets
            CarrierConfPresetsKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrCarrierConfPresetPanelInfo));
            CarrierConfPresetsKey.LabelText1 = "Carrier Conf";
            CarrierConfPresetsKey.LabelText2 = "Presets";
            CarrierConfPresetsKey.ButtonStyle = BranchStyle.Large;
            CarrierConfPresetsKey.Position = 3;

            // Apply to Meas/Offset Limits
            ApplyToMeasOffsLimitKey.ButtonStyle = ImmediateActionStyle.Large2;
            ApplyToMeasOffsLimitKey.LabelText1 = "Apply To Meas";
            ApplyToMeasOffsLimitKey.LabelText2 = "Offset/Limits";
            ApplyToMeasOffsLimitKey.SupplementalText = @"(ACP/SEM/SPUR)";
            ApplyToMeasOffsLimitKey.Position = 4;
            // Pressing this key runs ApplyToMeasOffsLimitKey_Click rather than opening another
            // panel.
            ApplyToMeasOffsLimitKey.Click = ApplyToMeasOffsLimitKey_Click;

            // Keys are added in the same order as the Position values 0 to 4 set above.
            Add(CarriersKey);
            Add(ConfigCarriersKey);
            Add(CarrierAllocationKey);
            Add(CarrierConfPresetsKey);
            Add(ApplyToMeasOffsLimitKey);
        }

        #region Initialization Helpers

        /// <summary>
        /// Puts a newly created key into a visible, enabled, unselected normal state with the given
        /// help context id. The constructor calls it before the per-key setup, so any property set
        /// later overrides these defaults.
        /// </summary>
        private void InitializeSoftkeyInfo(ISoftKeyInfo info, int helpContext)
        {
            info.KeyState = SoftKeyStates.Normal;
            info.HelpContext = helpContext;
            info.UserEnabled = true;
            info.Enabled = true;
            info.Visible = true;
            info.SelectedKeyState = false;
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Looks up the ApplyToMeasOffsetLimits action on each press, so whatever delegate is
        /// registered at that moment is used. When the entry or its callback is null, the press
        /// does nothing. DynamicInvoke passes no arguments, so the callback must take none.
        /// </summary>
        private void ApplyToMeasOffsLimitKey_Click(object sender, EventArgs args)
        {
            var applyButtonDelegate = _dataDictionary.SafeGet<ImmediateAction>("ApplyToMeasOffsetLimits");
            if (applyButtonDelegate != null && applyButtonDelegate.CallbackDelegate != null)
            {
                applyButtonDelegate.CallbackDelegate.DynamicInvoke();
            }
        }

        #endregion
    }
}
