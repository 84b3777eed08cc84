using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr {
    /// <summary>
    /// Fast  Power Panel Info.
    /// </summary>
    internal class FastPowerPanelInfo : SoftPanelInfo {
	 #region FastPowerSoftpanel
        /// <summary>
        /// RBW mode rotary button of the Fast Power panel.
        /// </summary>
        protected IRotarySoftKeyInfo _fpowRbwMode;
        
        /// <summary>
        /// IFGainOffset control of the Fast Power panel.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _fpowIfGainOffset;
        
        /// <summary>
        /// Constructor. Create and set up the softkey.
        /// </summary>
        /// <param name="dic">Parameter dictionary.</param>
        public FastPowerPanelInfo(IDataDictionary dic) : base(dic) {
           // Initialize must run first, because it creates the soft keys that the parameter
           // bindings below are set on.
           Initialize();

           // If the lookup returns something other than an enum parameter, the cast gives null and
           // the rotary key has no bound parameter.
           _fpowRbwMode.SelectedEnumParameter = _dataDictionary.SafeGet("FpowRbwMode") as IEnumParameter;
           _fpowIfGainOffset.SelectedDataParameter = _dataDictionary.SafeGet("FpowIfGainOffset") as IDoubleParameter;
        }
        
        /// <summary>
        /// Initialize the panel.
        /// </summary>
        private void Initialize() {
            _fpowRbwMode = SoftKeyInfoFactory.CreateInstance(_fpowRbwMode);
            _fpowIfGainOffset = SoftKeyInfoFactory.CreateInstance(_fpowIfGainOffset);
            
            // rbw mode
            _fpowRbwMode.AddElement(Agilent.SA.Application.ResourceCatalog.EnumDisplayNames.SweepSpeed, FpowRbwMode.Auto); // Sweep Speed
            // The display text for each element is fixed here: Auto shows as "Sweep Speed" and
            // Manual as "Explicit".
            _fpowRbwMode.AddElement(Agilent.SA.Application.ResourceCatalog.EnumDisplayNames.Explicit, FpowRbwMode.Manual); // Explicit
            _fpowRbwMode.ButtonStyle = RotaryStyle.ExplicitText;
            _fpowRbwMode.HelpContext = 7138;
            _fpowRbwMode.KeyState = SoftKeyStates.Normal;
            _fpowRbwMode.SetMultilineLabels(SoftpanelResources.FpowRbwMode);
            _fpowRbwMode.Name = "_fpowRbwMode";
            _fpowRbwMode.UserEnabled = true;

            // IF Gain Offset control
            _fpowIfGainOffset.ButtonStyle = ActiveFunctionStyle.Full;
            _fpowIfGainOffset.Enabled = true;
            _fpowIfGainOffset.HelpContext = 7139;
            _fpowIfGainOffset.KeyState = SoftKeyStates.Normal;
            _fpowIfGainOffset.SetMultilineLabels(SoftpanelResources.FpowIfGainOffset);
            _fpowIfGainOffset.Name = "_fpowIfGainOffset";
            _fpowIfGainOffset.UserEnabled = true;
            _fpowIfGainOffset.Visible = true;

            // The gain offset key is hidden when no attenuator is available; it is still added to
            // the panel and stays bound to its parameter.
            if (!IoUtils.AttenIsAvailable) {
                _fpowIfGainOffset.Visible = false;
            }

            // panel
            Name = "FastPowerPanelInfo";
            Title = SoftpanelResources.FastPower;
            HelpContext = 7040;

            // Add the soft keys to the panel.
            Add(_fpowRbwMode);
            Add(_fpowIfGainOffset);
        }

        #endregion FastPowerSoftpanel

    }
}
