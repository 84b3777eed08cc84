/*
 * Adds SEM-specific keys to the inherited measurement-setup soft panel. One key branches to an
 * inner offset/limits panel, one is the non-contiguous measurement region key, and one button runs
 * a callback stored in the data dictionary. InitializePanelInfo lets the base build its keys
 * first, then creates the new keys and relabels the base offset/limits key as the outer limits. It
 * then rearranges the panel: it removes the limit-state key, inserts the inner-limits and region
 * keys at slots 4 and 5, and appends the apply button. The apply button's click handler looks up
 * its callback by name only when the button is pressed.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationConst;
using Agilent.SA.Common;
using Agilent.SA.Common.Markers;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.InstInterfaces.Common;
using Agilent.SA.Instruments;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements.Settings;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Graph.PlatformIndependentGraphInterfaces;
using Agilent.Common.UI;
using Agilent.SA.Instrument.Shared.GraphControl;
using Keysight.SA.Data;
using Keysight.SA.Data.Markers;

namespace Agilent.SA.Measurements.Sem
{
    public class MsrSemMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private IImmediateActionSoftKeyInfo _applyCarrierConfig;
        private IBranchSoftKeyInfo _innerOffsetLimits;

        public MsrSemMeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
        }

        public override void InitializePanelInfo()
        {
            // The base call must come first, because the later steps remove, relabel and insert
            // relative to keys that the base creates.
            base.InitializePanelInfo();

            _innerOffsetLimits = SoftKeyInfoFactory.CreateInstance(_innerOffsetLimits);
            // The branch opens an InnerOffsetLimitsPanelInfo, with the current Meas as its only
            // activation argument.
            _innerOffsetLimits.BranchContext = new SoftPanelActivationInfo(typeof(InnerOffsetLimitsPanelInfo), new object[] { Meas });
            _innerOffsetLimits.ButtonStyle = BranchStyle.Normal;
            _innerOffsetLimits.Enabled = true;
            _innerOffsetLimits.HelpContext = 9091;
            _innerOffsetLimits.KeyState = SoftKeyStates.Up;
            _innerOffsetLimits.SetMultilineLabels(SoftpanelResources.InnerOffsetLimits);
            _innerOffsetLimits.Name = "_innerOffsetLimits";
            _innerOffsetLimits.UserEnabled = true;
            _innerOffsetLimits.Visible = true;

            // This sets up _nonContiguousMeasRegion, so it has to run before that key is inserted
            // at slot 5 below.
            CreateNonContiguousMeasRegion();

            _applyCarrierConfig = SoftKeyInfoFactory.CreateInstance(_applyCarrierConfig);
            _applyCarrierConfig.ButtonStyle = ImmediateActionStyle.MultilineLabels;
            _applyCarrierConfig.LabelText1 = "Apply";
            _applyCarrierConfig.LabelText2 = "Carrier Config";
            _applyCarrierConfig.LabelText3 = "to Offset/Limits";
            _applyCarrierConfig.Enabled = true;
            _applyCarrierConfig.Visible = true;
            _applyCarrierConfig.HelpContext = 9084;
            _applyCarrierConfig.KeyState = SoftKeyStates.Up;
            _applyCarrierConfig.Position = 4;
            _applyCarrierConfig.Click = ApplyToMeasOffsLimitKey_Click;

            ReplaceKeyLabels();

            // The limit-state key is removed before the inserts, so indices 4 and 5 are counted in
            // the list without it.
            this.Remove(LimitStateButton);
            this.Insert(4, _innerOffsetLimits);
            this.Insert(5, _nonContiguousMeasRegion);
            this.Add(_applyCarrierConfig);
        }

        private void ReplaceKeyLabels()
        {
            // Since an inner limits key now exists, the base offset/limits key is relabelled as
            // the outer one.
            this.OffsetLimitsButton.SetMultilineLabels(SoftpanelResources.OuterOffsetLimits);
        }

        private void ApplyToMeasOffsLimitKey_Click(object sender, EventArgs args)
        {
            // The action is fetched on every click rather than cached, so whatever is stored under
            // this name at press time is what runs. If the entry or its delegate is missing, the
            // click does nothing.
            ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("ApplyCarrConfToOffsLimitForSem");

            if (action != null && action.CallbackDelegate != null)
            {
                // The delegate is invoked with no arguments, so the stored callback must take no
                // parameters.
                action.CallbackDelegate.DynamicInvoke();
            }
        }

    }

}
