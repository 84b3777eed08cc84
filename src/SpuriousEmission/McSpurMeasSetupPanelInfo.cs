/*
 * Extends the measurement setup panel with a key that applies the carrier configuration to the
 * range table, and points the range table branch at the multi-carrier range table panel. The key
 * runs a callback held in the data dictionary as an ImmediateAction.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    [DesignerCategory("")]
    public class McSpurMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        IImmediateActionSoftKeyInfo _applyCarrierConfig;

        public McSpurMeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();

            _applyCarrierConfig = SoftKeyInfoFactory.CreateInstance(_applyCarrierConfig);
            _applyCarrierConfig.ButtonStyle = ImmediateActionStyle.CascadeLabel;
            _applyCarrierConfig.LabelText1 = "Apply";
            _applyCarrierConfig.LabelText2 = "Carrier Config";
            _applyCarrierConfig.LabelText3 = "to Range Table";
            _applyCarrierConfig.Enabled = true;
            _applyCarrierConfig.Visible = true;
            _applyCarrierConfig.HelpContext = 8587;
            _applyCarrierConfig.KeyState = SoftKeyStates.Default;
            // Places the key in slot 4 of the setup panel after the base keys are built.
            _applyCarrierConfig.Position = 4;

            _applyCarrierConfig.Click = ApplyToMeasOffsLimitKey_Click;

            Add(_applyCarrierConfig);
        }

        /// <summary>
        /// Handles the apply carrier config to range table softkey click
        /// </summary>
        private void ApplyToMeasOffsLimitKey_Click(object sender, EventArgs args)
        {
            // If the action or its callback is missing, the click does nothing.
            ImmediateAction immAction = _dataDictionary.SafeGet<ImmediateAction>("ApplyCarrConfToRangeTableForSpur");
            if (immAction != null && immAction.CallbackDelegate != null)
            {
                // The callback is invoked late-bound with an empty argument array, so it must be a
                // delegate that takes no parameters.
                immAction.CallbackDelegate.DynamicInvoke(new Object[] { });
            }
        }

        protected override Type GetTypeOfRangeTableBranchPanelInfo()
        {
            // The base setup panel asks for this type, so its range table branch opens the
            // multi-carrier range table panel.
            return typeof(McSpurRangeTablePanelInfo);
        }
    }
}
