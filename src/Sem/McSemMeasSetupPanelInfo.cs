/*
 * Builds the measurement-setup soft-key panel for the multi-carrier SEM measurement on top of the
 * base setup panel. After the base panel has built its keys, InitializePanelInfo adds a branch key
 * that opens InnerOffsetLimitsPanelInfo and an action key that applies the carrier configuration.
 * It relabels the existing offset-limits key as the outer one, removes the limit-state key and
 * positions the new keys. Clicking the action key looks up an ImmediateAction in the data
 * dictionary and runs its callback, so the work itself is done by whatever registered that action.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.MAC.Measurement.Registration;
using Agilent.SA.MAC.Rad.Measurements;
using System;

namespace Agilent.SA.Measurements.Sem
{
    public class McSemMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        /// <summary>
        /// Action key. It starts hidden and is appended after all other keys; its click runs
        /// ApplyToMeasOffsLimitKey_Click.
        /// </summary>
        private IImmediateActionSoftKeyInfo _applyCarrierConfig;
        /// <summary>
        /// Branch key that opens the inner offset limits panel, inserted beside the relabelled
        /// outer offset-limits key.
        /// </summary>
        private IBranchSoftKeyInfo _innerOffsetLimits;

        public McSemMeasSetupPanelInfo(IDataDictionary data, object[] args) :
            base(data, args)
        {

        }

        public override void InitializePanelInfo()
        {
            // The later steps remove, relabel and insert around keys the base panel creates, so
            // the base initialisation has to run first.
            base.InitializePanelInfo();

            // Replace the OuterOffsetLimits button with InnerOuterOffsetLimits button
            _innerOffsetLimits = SoftKeyInfoFactory.CreateInstance(_innerOffsetLimits);
            // Pressing the key switches the soft panel to InnerOffsetLimitsPanelInfo, bound to
            // this panel's measurement.
            _innerOffsetLimits.BranchContext = new SoftPanelActivationInfo(typeof(InnerOffsetLimitsPanelInfo), Meas);
            _innerOffsetLimits.ButtonStyle = BranchStyle.Direct;
            _innerOffsetLimits.Enabled = true;
            _innerOffsetLimits.HelpContext = 9091;
            _innerOffsetLimits.KeyState = SoftKeyStates.Enabled;
            _innerOffsetLimits.SetMultilineLabels(SoftpanelResources.InnerOffsetLimits);
            _innerOffsetLimits.Name = "_innerOffsetLimits";
            _innerOffsetLimits.UserEnabled = true;
            _innerOffsetLimits.Visible = true;
            // Builds _nonContiguousMeasRegion, which the Insert at index 5 below places, so this
            // call has to come before that Insert.
            CreateNonContiguousMeasRegion();

            _applyCarrierConfig = SoftKeyInfoFactory.CreateInstance(_applyCarrierConfig);
            _applyCarrierConfig.ButtonStyle = ImmediateActionStyle.Direct;
            _applyCarrierConfig.LabelText1 = "Apply";
            _applyCarrierConfig.LabelText2 = "Carrier Config";
            _applyCarrierConfig.LabelText3 = "to Offset/Limits";
            _applyCarrierConfig.Enabled = true;
            _applyCarrierConfig.Visible = false;  // visible depends if cfg state is stored in meas setup or ref channel setup or "ovr" channel setup
            _applyCarrierConfig.HelpContext = 9084;
            _applyCarrierConfig.KeyState = SoftKeyStates.Enabled;
            _applyCarrierConfig.Position = 4;
            _applyCarrierConfig.Click = new EventHandler(this.ApplyToMeasOffsLimitKey_Click);

            // Need to change the contents of the existing buttons after they are constructed
            ReplaceKeyLabels();

            // Positions given to Insert below count from the list after this removal.
            Remove(LimitStateButton);

            // add key to access to MC SEM boundary state ("ocegrlgOffsetLimitSetupTopic")
            Insert(4, _innerOffsetLimits);
            // Goes directly after the inner-limits key at 4; the action key is then added at the
            // end of the list.
            Insert(5, _nonContiguousMeasRegion);
            Add(_applyCarrierConfig);
        }

        /// <summary>
        /// The base key keeps its behaviour and gets only new labels, so it reads as the outer
        /// counterpart of the inner-limits key.
        /// </summary>
        private void ReplaceKeyLabels()
        {
            OffsetLimitsButton.SetMultilineLabels(SoftpanelResources.OuterOffsetLimits);
            
        }

        /// <summary>
        /// Does nothing when the action is not in the dictionary or has no callback; otherwise the
        /// callback is invoked with no arguments.
        /// </summary>
        void ApplyToMeasOffsLimitKey_Click(object sender, EventArgs args)
        {
            ImmediateAction action = this._dataDictionary.SafeGet<ImmediateAction>(DataNames.ApplyCarrConfToOffsLimitForSem);
            if (action != null && action.CallbackDelegate != null) 
            {
                action.CallbackDelegate.DynamicInvoke();
            }
        }
    }
}
