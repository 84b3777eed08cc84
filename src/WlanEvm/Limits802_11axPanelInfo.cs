/*
 * Builds the 802.11ax Limits soft panel: a Modulation key that branches to
 * ModulationSelectPanelInfo, three EVM limit keys, trigger-based MCS, DCM and MCS7 max power keys,
 * and frequency error, symbol clock error and center frequency leakage limit keys. Six keys get
 * their parameters at creation or in the constructor, but the Modulation key and the three EVM
 * limit keys are bound in UpdateContext. ConnectEvents subscribes to the ModulationSelection
 * parameter and calls UpdateContext at once; UpdateContext picks the array element matching the
 * current modulation; DisconnectEvents unsubscribes and clears those bindings.
 */
#region Using Directives

using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

using Keysight.SA.Data;
using Agilent.SA.Measurements.WlanEvm;

using InstrumentDataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;

#endregion Using Directives

namespace Agilent.SA.Measurements.WlanEvm
{
	public class Limits802_11axPanelInfo : SoftPanelInfo
	{
		#region Data Members

        /// <summary>
        /// Row Select.Row0 was displayed during specific mode
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _modulationSelect;

        /// <summary>
        /// Set SU/SU Extended, MU PPDU EVM limit value
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _excludeTriggerBasedLimit;

        /// <summary>
        /// Set Trigger Based PPDU EVM limit value
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _triggerBasedLimit;

        /// <summary>
        /// Set Trigger Based MCS7 PPDU EVM limit value
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _triggerBasedMCS7Limit;

        /// <summary>
        /// Set DCM-Trigger based PPDU info (RU Size and Power
        /// </summary>
        protected IRotarySoftKeyInfo _dcmOfTriggerBased;

        /// <summary>
        /// Set MCS-Trigger based PPDU info (RU Size and Power
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _mcsOfTriggerBased;

        /// <summary>
	    /// Max Power info .
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _maxPowerOftriggerBasedMcs7;

        /// <summary>
        /// Limit keys for frequency error, symbol clock error and center frequency leakage; each is
        /// bound to its NameStrings limit parameter when created, not in UpdateContext.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_LimitFreqError;
        protected IActiveFunctionSoftKeyInfo m_LimitSymbClockError;
        protected IActiveFunctionSoftKeyInfo m_LimitIQOffset;
        #endregion
        public Limits802_11axPanelInfo(InstrumentDataDictionary dic) : base(dic)
		{
            InitializePanel();
            // These bindings must come after InitializePanel, because the key fields are only
            // assigned inside it and would still be null here otherwise. The MCS key takes an
            // integer parameter and the max power key an amplitude parameter.
            _mcsOfTriggerBased.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.AxTriggerBasedMcs);
            _dcmOfTriggerBased.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AxTriggerBasedDcm);
            _maxPowerOftriggerBasedMcs7.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.MaxPowerofMcs7);
        }

        /// <summary>
        /// Returns the fixed help id passed to ModulationSelectPanelInfo when the Modulation key
        /// opens it.
        /// </summary>
        private int ModulationSelectPanelHelpId()
        {
            return 999;
        }

        private void InitializePanel()
        {
            // Each Add call both creates its key and adds it to the panel, so this sequence is the
            // order the keys are added; the first four come before AddPageBreak.
            AddModulationSelectKey(9019); //Added for HE
            AddExcludeTriggerBasedLimitKey(9029); //Added for HE
            AddTriggerBasedLimitKey(9030); //Added for HE
            AddTriggerBasedMCS7LimitKey(9031); //Added for HE
            AddPageBreak();
            AddMcsOfTriggerBasedKey(1000); //Added for HE
            AddDcmOfTriggerBasedKey(5000); //Added for HE
            AddMaxPowerOfTriggerBasedMcs7Key(1001); //Added for HE
            AddFreqErrorKey(1001);
            AddSymbolClockErrorKey(1001);
            AddIQOffsetKey(1001);

            Title = SoftpanelResources.LimitsTitle;
            Name = "Limits";
            HelpContext = 9066;
        }

        #region HE Related Methods

        #region AddKeys
        private void AddModulationSelectKey(int helpContext)
        {
            _modulationSelect = SoftKeyInfoFactory.CreateInstance(_modulationSelect);
            // Pressing the key opens ModulationSelectPanelInfo; the argument array supplies its
            // constructor's data dictionary and help id (999 from ModulationSelectPanelHelpId).
            // That panel is bound to the ModulationSelection parameter, which this panel watches
            // in ConnectEvents.
            _modulationSelect.BranchContext = new SoftPanelActivationInfo(typeof(ModulationSelectPanelInfo),new object[]{_dataDictionary, ModulationSelectPanelHelpId()});
            _modulationSelect.ButtonStyle = OneOfNBranchStyle.Default;
            _modulationSelect.SetMultilineLabels("Modulation");
            _modulationSelect.HelpContext = helpContext;
            _modulationSelect.Enabled = true;
            _modulationSelect.KeyState = SoftKeyStates.Active;
            _modulationSelect.Name = "_modulationSelect";
            Add(_modulationSelect);
        }

        private void AddExcludeTriggerBasedLimitKey(int helpContext)
        {
            // This key gets no parameter here; UpdateContext binds it to an element of rmsEVM or
            // dcmrmsEVM, chosen by the current modulation value.
            _excludeTriggerBasedLimit = SoftKeyInfoFactory.CreateInstance(_excludeTriggerBasedLimit);
            _excludeTriggerBasedLimit.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _excludeTriggerBasedLimit.SetMultilineLabels("SU/SU Extended\r\nMU PPDU");
            _excludeTriggerBasedLimit.HelpContext = helpContext;
            _excludeTriggerBasedLimit.Enabled = true;
            _excludeTriggerBasedLimit.KeyState = SoftKeyStates.Active;
            _excludeTriggerBasedLimit.Name = "_excludeTriggerBasedLimit";
            Add(_excludeTriggerBasedLimit);
        }

        private void AddTriggerBasedLimitKey(int helpContext)
        {
            // Bound later by UpdateContext to an element of TBART (values 0 to 11) or of TBARTdcm
            // (values 12 and above).
            _triggerBasedLimit = SoftKeyInfoFactory.CreateInstance(_triggerBasedLimit);
            _triggerBasedLimit.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _triggerBasedLimit.SetMultilineLabels("Trigger Based\r\nPPDU");
            _triggerBasedLimit.HelpContext = helpContext;
            _triggerBasedLimit.Enabled = true;
            _triggerBasedLimit.KeyState = SoftKeyStates.Active;
            _triggerBasedLimit.Name = "_triggerBasedLimit";
            Add(_triggerBasedLimit);
        }

        private void AddTriggerBasedMCS7LimitKey(int helpContext)
        {
            // Bound later by UpdateContext to an element of TBARTMCS7 or TBARTMCS7dcm, picked by
            // the modulation value.
            _triggerBasedMCS7Limit = SoftKeyInfoFactory.CreateInstance(_triggerBasedMCS7Limit);
            _triggerBasedMCS7Limit.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _triggerBasedMCS7Limit.SetMultilineLabels("Trigger Based\r\nMCS7 PPDU");
            _triggerBasedMCS7Limit.HelpContext = helpContext;
            _triggerBasedMCS7Limit.Enabled = true;
            _triggerBasedMCS7Limit.KeyState = SoftKeyStates.Active;
            _triggerBasedMCS7Limit.Name = "_triggerBasedMCS7Limit";
            Add(_triggerBasedMCS7Limit);
        }

        private void AddMcsOfTriggerBasedKey(int helpContext)
        {
            // Created unbound; the constructor attaches the integer AxTriggerBasedMcs parameter
            // after InitializePanel returns.
            _mcsOfTriggerBased = SoftKeyInfoFactory.CreateInstance(_mcsOfTriggerBased);
            _mcsOfTriggerBased.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _mcsOfTriggerBased.SetMultilineLabels("Trigger Based\r\nMCS");
            _mcsOfTriggerBased.HelpContext = helpContext;
            _mcsOfTriggerBased.Enabled = true;
            _mcsOfTriggerBased.KeyState = SoftKeyStates.Active;
            _mcsOfTriggerBased.Name = "_mcsOfTriggerBased";
            Add(_mcsOfTriggerBased);
        }

        private void AddDcmOfTriggerBasedKey(int helpContext)
        {
            // A two-state rotary radio key: On pairs with true and Off with false on the boolean
            // AxTriggerBasedDcm parameter that the constructor binds.
            _dcmOfTriggerBased = SoftKeyInfoFactory.CreateInstance(_dcmOfTriggerBased);
            _dcmOfTriggerBased.ButtonStyle = RotaryStyle.Radio;
            _dcmOfTriggerBased.Enabled = true;
            _dcmOfTriggerBased.LabelText1 = "Trigger Based\r\nDCM";
            _dcmOfTriggerBased.AddElement("On", true);
            _dcmOfTriggerBased.AddElement("Off", false);
            _dcmOfTriggerBased.Name = "_dcmOfTriggerBased";
            _dcmOfTriggerBased.UserEnabled = true;
            _dcmOfTriggerBased.Visible = true;
            _dcmOfTriggerBased.HelpContext = helpContext;
            Add(_dcmOfTriggerBased);
        }

        private void AddMaxPowerOfTriggerBasedMcs7Key(int helpContext)
        {
            // Created unbound; the constructor attaches the amplitude parameter MaxPowerofMcs7.
            _maxPowerOftriggerBasedMcs7 = SoftKeyInfoFactory.CreateInstance(_maxPowerOftriggerBasedMcs7);
            _maxPowerOftriggerBasedMcs7.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _maxPowerOftriggerBasedMcs7.SetMultilineLabels("Trigger Based\r\nMCS7 Max Pwr");
            _maxPowerOftriggerBasedMcs7.HelpContext = helpContext;
            _maxPowerOftriggerBasedMcs7.Enabled = true;
            _maxPowerOftriggerBasedMcs7.KeyState = SoftKeyStates.Active;
            _maxPowerOftriggerBasedMcs7.Name = "_maxPowerOftriggerBasedMcs7";
            Add(_maxPowerOftriggerBasedMcs7);
        }


        private void AddFreqErrorKey(int helpContext)
        {
            m_LimitFreqError = SoftKeyInfoFactory.CreateInstance(m_LimitFreqError);
            m_LimitFreqError.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            m_LimitFreqError.Enabled = true;
            m_LimitFreqError.HelpContext = 46384;
            m_LimitFreqError.LabelText1 = "Freq Error";
            m_LimitFreqError.Name = "m_LimitFreqError";
            // Unlike the EVM limit keys, the three error limit keys bind their parameters here, so
            // DisconnectEvents leaves them in place.
            m_LimitFreqError.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitFreqError);
            m_LimitFreqError.UserEnabled = true;
            m_LimitFreqError.Visible = true;

            Add(m_LimitFreqError);
        }

        private void AddSymbolClockErrorKey(int helpContext)
        {
            m_LimitSymbClockError = SoftKeyInfoFactory.CreateInstance(m_LimitSymbClockError);
            m_LimitSymbClockError.ButtonStyle = ActiveFunctionStyle.ActiveFuncSelect;
            m_LimitSymbClockError.Enabled = true;
            m_LimitSymbClockError.HelpContext = 46385;
            m_LimitSymbClockError.LabelText1 = "Symbol Clock";
            m_LimitSymbClockError.LabelText2 = "Error";
            m_LimitSymbClockError.Name = "m_LimitSymbClockError";
            m_LimitSymbClockError.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitClockError);
            m_LimitSymbClockError.UserEnabled = true;
            m_LimitSymbClockError.Visible = true;

            Add(m_LimitSymbClockError);
        }

        private void AddIQOffsetKey(int helpContext)
        {
            m_LimitIQOffset = SoftKeyInfoFactory.CreateInstance(m_LimitIQOffset);
            m_LimitIQOffset.ButtonStyle = ActiveFunctionStyle.ActiveFuncSelect;
            m_LimitIQOffset.Enabled = true;
            m_LimitIQOffset.HelpContext = 46386;
            m_LimitIQOffset.LabelText1 = "Center Freq";
            m_LimitIQOffset.LabelText2 = "Leakage";
            m_LimitIQOffset.Name = "m_LimitIQOffset";
            m_LimitIQOffset.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.LimitIQOffset);
            m_LimitIQOffset.UserEnabled = true;
            m_LimitIQOffset.Visible = true;

            Add(m_LimitIQOffset);
        }

        #endregion // AddKeys

        #region ConnectDisconnect
        protected override void ConnectEvents()
		{
			base.ConnectEvents();

            IEnumParameter selParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ModulationSelection);
            // Subscribing keeps the EVM limit keys in step with later modulation changes; the
            // handler must be the same method that DisconnectEvents removes.
            selParam.AfterValueChanged += OnParameterChanged;

			// Called once here so the keys match the current modulation as soon as events connect,
			// not only after the next change.
			UpdateContext();
        }

        protected override void DisconnectEvents()
		{
            base.DisconnectEvents();
            
            IEnumParameter selParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ModulationSelection);
            // Removes the handler from the parameter looked up by the same name, so it is no
            // longer called while the panel is disconnected.
            selParam.AfterValueChanged -= OnParameterChanged;

            // Clears the data-parameter bindings of the four keys that UpdateContext handles; the
            // next ConnectEvents runs UpdateContext again and rebinds them.
            _modulationSelect.SelectedDataParameter = null;
            _excludeTriggerBasedLimit.SelectedDataParameter = null;
            _triggerBasedLimit.SelectedDataParameter = null;
            _triggerBasedMCS7Limit.SelectedDataParameter = null;
        }
        #endregion

        //This function notifies the class every time a parameter changes
        protected void OnParameterChanged(object sender, EventArgs e)
        {
            // Any value change of ModulationSelection lands here and rebinds the limit keys.
            UpdateContext();
        }

        /// <summary>
        /// Binds the Modulation key to the ModulationSelection parameter and points the three EVM
        /// limit keys at the array element for its current value. If the parameter is not found, it
        /// returns and leaves every key binding unchanged.
        /// </summary>
        private void UpdateContext()
        {

            IEnumParameter tempP = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ModulationSelection);
            if(null != tempP)
            {
                _modulationSelect.SelectedEnumParameter = tempP;
            }
            else
                return;

            // All six arrays are fetched up front even though each call reads only three of them,
            // depending on the branch below.
            IRelativeAmplitudeParameterArray rmsEVM = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxCommonRmsEvmArray);
            IRelativeAmplitudeParameterArray dcmrmsEVM = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxCommonDcmRmsEvmArray);

            IRelativeAmplitudeParameterArray TBART = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedRmsEvmArray);
            IRelativeAmplitudeParameterArray TBARTdcm = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedDcmRmsEvmArray);

            IRelativeAmplitudeParameterArray TBARTMCS7 = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray);
            IRelativeAmplitudeParameterArray TBARTMCS7dcm = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray);

            // The enum value is used as an index. Values 0 to 11 index the first set of arrays
            // directly: value 3 binds element 3 of rmsEVM, TBART and TBARTMCS7.
            if ((int)tempP.Value <= 11)
            {
                _excludeTriggerBasedLimit.SelectedDataParameter = rmsEVM[(int)tempP.Value];
                _triggerBasedLimit.SelectedDataParameter = TBART[(int)tempP.Value];
                _triggerBasedMCS7Limit.SelectedDataParameter = TBARTMCS7[(int)tempP.Value];
            }
            else
            {
                // Values of 12 and above subtract 12 and index the second set, so value 14 binds
                // element 2 of dcmrmsEVM, TBARTdcm and TBARTMCS7dcm. ModulationSelectPanelInfo
                // offers values 0 to 15, giving offsets 0 to 3 here.
                _excludeTriggerBasedLimit.SelectedDataParameter = dcmrmsEVM[(int)tempP.Value-12];
                _triggerBasedLimit.SelectedDataParameter = TBARTdcm[(int)tempP.Value - 12];
                _triggerBasedMCS7Limit.SelectedDataParameter = TBARTMCS7dcm[(int)tempP.Value - 12];
            }
        }

        #endregion //HE Related Methods

    }
}
