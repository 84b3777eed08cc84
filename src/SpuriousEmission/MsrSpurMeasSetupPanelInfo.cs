using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkCommon.AppControl;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Common;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// Spur Emission Meas Setup (Base) soft panel.
    /// </summary>
    public class MsrSpurMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        // Apply Carrier Config soft key is only added to MsrSpurMeasSetupPanelInfo panel
        private IImmediateActionSoftKeyInfo _applyCarrierConfig;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="args"></param>
        public MsrSpurMeasSetupPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
        }
       
        #region MeasSetupPanelInfo methods

        /// <summary>
        /// Initialize the panel and add the Apply Carrier Config soft key.
        /// </summary>
        public override void InitializePanelInfo()
        {
            // The base panel is built first so that the extra key lands at its fixed position
            // among the inherited keys.
            base.InitializePanelInfo();

            // add in Apply Carrier Config to Range Table soft key
            _applyCarrierConfig = SoftKeyInfoFactory.CreateInstance(_applyCarrierConfig);
            _applyCarrierConfig.ButtonStyle = ImmediateActionStyle.Default;
            _applyCarrierConfig.LabelText1 = "Apply";
            _applyCarrierConfig.LabelText2 = "Carrier Config";
            _applyCarrierConfig.LabelText3 = "to Range Table";
            _applyCarrierConfig.Enabled = true;
            _applyCarrierConfig.Visible = true;
            _applyCarrierConfig.HelpContext = 8587;
            _applyCarrierConfig.KeyState = SoftKeyStates.Normal;
            // Fixed slot on the panel. It must not clash with a key the base panel puts at the
            // same position.
            _applyCarrierConfig.Position = 4; //Position
            _applyCarrierConfig.Click = ApplyToMeasOffsLimitKey_Click;

            Add(_applyCarrierConfig);
        }

        /// <summary>
        /// Click event for the Apply Carrier Config soft key
        /// Used to call the immediate action to transfer the carrier config table to the range table.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ApplyToMeasOffsLimitKey_Click(object sender, EventArgs args)
        {
            // The action is looked up on every click and skipped when it or its callback is
            // absent, so the key does nothing instead of throwing.
            var action = _dataDictionary.SafeGet<ImmediateAction>("ApplyCarrConfToRangeTableForSpur");
            if (action != null && action.CallbackDelegate != null)
            {
                // DynamicInvoke is called with no arguments, so the registered callback has to
                // take no parameters.
                action.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// Gets the panel info type that represents the 'Range Table' branch point panel.
        /// </summary>
        /// <returns></returns>
        protected override Type GetTypeOfRangeTableBranchPanelInfo()
        {
            // Makes the inherited Range Table branch open the MSR spur table, which carries the
            // Freq Range key.
            return typeof(MsrSpurRangeTablePanelInfo);
        }

        #endregion
    }
}
