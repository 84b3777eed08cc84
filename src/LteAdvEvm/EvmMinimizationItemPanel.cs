/*
 * Shows five On/Off rotary keys that toggle EVM minimization of timing, frequency, amplitude, IQ
 * offset and IQ imbalance for whichever component carrier is selected. InitializePanel looks up
 * the selected carrier's parameter dictionary and binds each key to a boolean in it. A change of
 * selected carrier swaps that dictionary, rebinds the keys and moves the change handler to the new
 * carrier's minimization parameter. The link type comes from the main dictionary and applies to
 * all carriers. It combines with the carrier's minimization setting to decide which keys are
 * enabled, and that is recomputed on a change of either and on activation.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    internal class EvmMinimizationItemPanel : VsaSoftPanelInfo
    {
        /// <summary>
        /// Softkeys
        /// </summary>
        private IRotarySoftKeyInfo _evmMinimizeTime;
        private IRotarySoftKeyInfo _evmMinimizeFrequecy;
        private IRotarySoftKeyInfo _evmMinimizeAmplitude;
        private IRotarySoftKeyInfo _evmMinimizeIqOffset;
        private IRotarySoftKeyInfo _evmMinimizeIqImb;

        /// <summary>
        /// Selected component carrier; its enum value, cast to int, indexes
        /// LteAdvEvmNameStrings.LteAdvParamSet to find the name of that carrier's dictionary.
        /// </summary>
        private IEnumParameter _SelectedCC;
        /// <summary>
        /// Dictionary of the carrier selected now; every time it is replaced, the key bindings must
        /// be refreshed from it.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;
        /// <summary>
        /// Link type from the main dictionary, read once in the constructor and shared by all
        /// carriers; it only affects whether the IQ offset key is enabled.
        /// </summary>
        private IEnumParameter _linkType;
        /// <summary>
        /// Minimization switch of the current carrier; while it is On all five keys are disabled,
        /// and on a carrier change it is reassigned together with its handler.
        /// </summary>
        private IEnumParameter _evmMinimization;

        /// <summary>
        /// Constructor for the EVM Minimization Item panel.
        /// </summary>
        /// <param name="data">The data dictionary</param>
        public EvmMinimizationItemPanel(IDataDictionary data)
            : base(data)
        {
            _linkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
        }

        /// <summary>
        /// Both _evmMinimization and _SelectedCC are assigned in InitializePanel, so that must have
        /// run before this. Link type and minimization feed the same handler because either can
        /// change which keys are usable.
        /// </summary>
        protected override void ConnectEvents()
        {
           // Watch the Link Type
            _linkType.AfterValueChanged += EnabledDisable_ValueChanged;
            _evmMinimization.AfterValueChanged += EnabledDisable_ValueChanged;
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
            
            base.ConnectEvents();
        }
        protected override void DisconnectEvents()
        {
            // Detaches from the minimization parameter held now, which after a carrier change is
            // the new carrier's one that the carrier handler attached to.
            _linkType.AfterValueChanged -= EnabledDisable_ValueChanged;
            _evmMinimization.AfterValueChanged -= EnabledDisable_ValueChanged;
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;

            base.DisconnectEvents();
        }
        /// <summary>
        /// Reads both parameters directly and ignores sender and args. For example, with
        /// ReverseLink and minimization Off, all five keys are enabled. With another link type and
        /// Off, only the IQ offset key is disabled. With minimization On, all five are disabled
        /// whatever the link type.
        /// </summary>
        private void EnabledDisable_ValueChanged(object sender, EventArgs e)
        {
            _evmMinimizeTime.Enabled = ((LteEvmMinimization)_evmMinimization.Value != LteEvmMinimization.On);
            _evmMinimizeFrequecy.Enabled = ((LteEvmMinimization)_evmMinimization.Value != LteEvmMinimization.On);
            _evmMinimizeAmplitude.Enabled = ((LteEvmMinimization)_evmMinimization.Value != LteEvmMinimization.On);
            _evmMinimizeIqOffset.Enabled = (((LteLinkType)_linkType.Value == LteLinkType.ReverseLink) && ((LteEvmMinimization)_evmMinimization.Value != LteEvmMinimization.On));
            _evmMinimizeIqImb.Enabled = ((LteEvmMinimization)_evmMinimization.Value != LteEvmMinimization.On);
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);
            // Nulls are passed because the handler does not use them; this applies the current
            // enable states as soon as the panel becomes active rather than waiting for a value
            // change.
            EnabledDisable_ValueChanged(null, null);
        }

        /// <summary>
        /// Perform the one time screen initialization.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // For example, a selected-carrier value of 2 picks LteAdvParamSet[2] as the dictionary
            // name.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>
                (LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            // Taken from the carrier dictionary current at initialization; the carrier-change
            // handler rebinds the keys and this reference to the newly selected carrier.
            _evmMinimization = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEVMMinimization");

            // Each of the five keys gets the same steps: standard rotary style, On and Off
            // elements, a binding to one carrier boolean, user-enabled, then added to the panel.
            // UpdatePanelContextParams repeats only the binding step, so names changed here must
            // change there too.
            _evmMinimizeTime.ButtonStyle = RotaryStyle.Standard;
            _evmMinimizeTime.AddElement(LteResources.On, LteResources.Off);
            // The as cast yields null when the entry is missing or not an IBooleanParameter, and
            // that null is what gets bound.
            _evmMinimizeTime.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationTiming"] as IBooleanParameter; // "Evm Minimization Timing"
            _evmMinimizeTime.HelpContext = 940853;
            _evmMinimizeTime.UserEnabled = true;
            Add(_evmMinimizeTime);

            _evmMinimizeFrequecy.ButtonStyle = RotaryStyle.Standard;
            _evmMinimizeFrequecy.AddElement(LteResources.On, LteResources.Off);
            _evmMinimizeFrequecy.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationFreq"] as IBooleanParameter;
            _evmMinimizeFrequecy.HelpContext = 940854;
            _evmMinimizeFrequecy.UserEnabled = true;
            Add(_evmMinimizeFrequecy);

            _evmMinimizeAmplitude.ButtonStyle = RotaryStyle.Standard;
            _evmMinimizeAmplitude.AddElement(LteResources.On, LteResources.Off);
            _evmMinimizeAmplitude.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationAmp"] as IBooleanParameter;
            _evmMinimizeAmplitude.HelpContext = 940855;
            _evmMinimizeAmplitude.UserEnabled = true;
            Add(_evmMinimizeAmplitude);

            _evmMinimizeIqOffset.ButtonStyle = RotaryStyle.Standard;
            _evmMinimizeIqOffset.AddElement(LteResources.On, LteResources.Off);
            _evmMinimizeIqOffset.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationIQOffset"] as IBooleanParameter;
            _evmMinimizeIqOffset.HelpContext = 940856;
            _evmMinimizeIqOffset.UserEnabled = true;
            Add(_evmMinimizeIqOffset);

            _evmMinimizeIqImb.ButtonStyle = RotaryStyle.Standard;
            _evmMinimizeIqImb.AddElement(LteResources.On, LteResources.Off);
            _evmMinimizeIqImb.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationIQImb"] as IBooleanParameter;
            _evmMinimizeIqImb.HelpContext = 940968;
            _evmMinimizeIqImb.UserEnabled = true;
            Add(_evmMinimizeIqImb);
            
            HelpContext = 929112;
            Title = LteResources.EvmMinimizeItem_Title; 
        }

        /// <summary>
        /// Used to get the appropriate resource manager for use in this class.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            // Builds a new ResourceManager on every access, for the LteResources base name in the
            // assembly that holds LteResources.
            get
            { return new ResourceManager(@"Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(LteResources).Assembly); }
        }
        /// <summary>
        /// Looks up the new carrier's parameter set by index and rebinds the toggles and the
        /// minimization parameter, then refreshes the enable states.
        /// </summary>
        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The sender is cast to IEnumParameter, so this handler must be raised by, or called
            // with, the selected-carrier parameter and not null.
            int selectedValue = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>
                (LteAdvEvmNameStrings.LteAdvParamSet[selectedValue]);
            // Detaching before reassigning stops the previous carrier's minimization setting from
            // still changing these keys' enable states.
            _evmMinimization.AfterValueChanged -= EnabledDisable_ValueChanged;
            _evmMinimization = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEEVMMinimization");
            _evmMinimization.AfterValueChanged += EnabledDisable_ValueChanged;
            // Update the REFERENCED panel context parameters
            UpdatePanelContextParams();
            // Enable states are recomputed because the new carrier's minimization setting can
            // differ from the previous carrier's.
            EnabledDisable_ValueChanged(null, null);
        }

        /// <summary>
        /// Rebinds the five keys to the same-named booleans of the current carrier dictionary,
        /// using the same as casts as InitializePanel, so a missing entry binds null.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            _evmMinimizeTime.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationTiming"] as IBooleanParameter; // "Evm Minimization Timing"
            _evmMinimizeFrequecy.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationFreq"] as IBooleanParameter;
            _evmMinimizeAmplitude.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationAmp"] as IBooleanParameter;
            _evmMinimizeIqOffset.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationIQOffset"] as IBooleanParameter;
            _evmMinimizeIqImb.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEEVMMinimizationIQImb"] as IBooleanParameter;
        }
    }
}
