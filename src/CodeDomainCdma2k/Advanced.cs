namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    using System;
    using System.Collections.Generic;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;

    /// <summary>
    /// Advanced pop-up panel for the Code Domain
    /// </summary>
    internal class AdvancedPanelInfo : SoftPanelInfo
    {
        #region Fields
        /// <summary>
        /// The button to bring up the filter Alpha panel
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_AlphaButton;

        /// <summary>
        /// The button to bring up the chip rate panel
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_ChipRateButton;

        /// <summary>
        /// Button to change the IF Gain - High/Low
        /// </summary>
        private IAutoOneOfNSoftKeyInfo m_IfGainButton;
        
        /// <summary>
        /// The branch soft key to bring up the Qof popup panel
        /// </summary>
        private IBranchSoftKeyInfo _keyQof;

        /// <summary>
        /// IF gain high/low state
        /// </summary>
        private IBooleanParameter _ifgainOnOff;

        /// <summary>
        /// IF gain auto state
        /// </summary>
        private IBooleanParameter _ifGainAutoState;

        /// <summary>
        /// ActiveSetThresholdActiveFunctionButton
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_ActiveSetThresholdButton;

        /// <summary>
        /// ActiveSetThreshold
        /// </summary>
        private IDoubleParameter _activeSetThreshold;

        /// <summary>
        /// ActiveSetThresholdAuto
        /// </summary>
        private IBooleanParameter _activeSetThresholdAuto;

        /// <summary>
        /// PresetThreshold
        /// </summary>
        private IIntParameter _presetThreshold;

        /// <summary>
        /// Radio device
        /// </summary>
        private IEnumParameter<RadioDevice> _radioDevice;

        /// <summary>
        /// Walsh code Qof
        /// </summary>
        private IIntParameter _walshCodeQOF;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the AdvancedPanelInfo class
        /// </summary>
        /// <param name="data">the data Dictionary</param>
        public AdvancedPanelInfo(IDataDictionary data) : base(data)
        {
            // Each lookup may yield null when the parameter is absent; every later use below is
            // guarded on that, except the QOF handler.
            _ifgainOnOff = data.SafeGet<IBooleanParameter>("IFGain");
            _activeSetThreshold = data.SafeGet<IDoubleParameter>(NameStrings.ActiveSetThreshold);
            _activeSetThresholdAuto = data.SafeGet<IBooleanParameter>(NameStrings.ActiveSetThresholdAuto);
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            _walshCodeQOF = data.SafeGet<IIntParameter>(NameStrings.WalshCodeQOF);
            _presetThreshold = data.SafeGet<IIntParameter>(NameStrings.PresetThreshold);
            _ifGainAutoState = data.SafeGet<IBooleanParameter>("IFGainAuto");

            // Keys must exist before the handlers are wired, because the handlers write to the
            // buttons created here.
            this.AddKeys();

            if (_ifgainOnOff != null)
            {
                // The trailing true is passed for every subscription here; the handlers only
                // refresh button text, so running them repeatedly is harmless.
                base.AddEventInfo(_ifgainOnOff, this.OnUpdateIfGain, "AfterValueChanged", true);
            }

            if (_walshCodeQOF != null)
            {
                base.AddEventInfo(_walshCodeQOF, this.OnQOFValueChanged, "AfterValueChanged", true);
            }

            if (_activeSetThresholdAuto != null)
            {
                // The threshold value itself has no subscription, so its data text refreshes only
                // when the auto flag flips or the panel becomes active.
                base.AddEventInfo(_activeSetThresholdAuto, this.OnActiveSetThresholdAutoValueChanged, "AfterValueChanged", true);
            }

            if (_presetThreshold != null)
            {
                // A preset of the threshold resets the data text to "---" no matter whether auto
                // is on.
                base.AddEventInfo(_presetThreshold, this.OnPresetThresholdValueChanged, "AfterValueChanged", true);
            }

            // On activation all three readbacks are recomputed, since their parameters may have
            // changed while the panel was hidden.
            this.ActiveContext = (sender, e) =>
            {
                this.OnActiveSetThresholdAutoValueChanged(sender, e);
                this.OnUpdateIfGain(sender, e);
                // This handler reads _walshCodeQOF without a null check, so activation relies on
                // that parameter being present in the dictionary.
                this.OnQOFValueChanged(sender, e);
            };
        } // AdvancedPanelInfo

        /// <summary>
        /// Update the IF gain readback
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">EventArgs</param>
        private void OnUpdateIfGain(object sender, EventArgs e)
        {
            if (_ifgainOnOff != null)
            {
                // True maps to "High Gain" and false to "Low Gain"; the auto state is shown by the
                // separately bound boolean, not by this text.
                if (_ifgainOnOff.Value)
                {
                    m_IfGainButton.Readback1 = "High Gain";
                }
                else
                {
                    // Matches the default readback set in AddKeys, so the text is the same before
                    // and after the first event.
                    m_IfGainButton.Readback1 = "Low Gain";
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Add keys to this Panel and initialize metadata
        /// </summary>
        private void AddKeys()
        {
            this.Name = "MeasSetupAdvanced";
            this.Title = SoftpanelResources.AdvancedTitle;

            // Active set threshold button
            m_ActiveSetThresholdButton = SoftKeyInfoFactory.CreateInstance(m_ActiveSetThresholdButton);
            m_ActiveSetThresholdButton.Name = "m_ActiveSetThresholdButton";
            m_ActiveSetThresholdButton.ButtonStyle = AppCommon.ActiveFunctionStyle.ToggleAndAction;
            m_ActiveSetThresholdButton.BinaryLeftText = "Auto";
            m_ActiveSetThresholdButton.BinaryRightText = "Man";
            m_ActiveSetThresholdButton.LabelText1 = "Active Thresh";
            if (_activeSetThresholdAuto != null)
            {
                // The value parameter is bound only when the auto flag exists; without the flag
                // the button has no data parameter either.
                m_ActiveSetThresholdButton.SelectedBooleanParameter = _activeSetThresholdAuto;
                m_ActiveSetThresholdButton.SelectedDataParameter = _activeSetThreshold;
            }

            this.Add(m_ActiveSetThresholdButton);
            // The blank key leaves an empty slot between the threshold key and the filter alpha
            // key on the panel.
            this.AddBlankKey();
            
            // Alpha button
            m_AlphaButton = SoftKeyInfoFactory.CreateInstance(m_AlphaButton);
            m_AlphaButton.Name = "m_AlphaButton";
            m_AlphaButton.ButtonStyle = AppCommon.ActiveFunctionStyle.Action;
            m_AlphaButton.LabelText1 = "Filter Alpha";
            // Looked up by literal name; if it is absent the button is still added, with a null
            // data parameter.
            m_AlphaButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");
            this.Add(m_AlphaButton);

            // Chip Rate button
            m_ChipRateButton = SoftKeyInfoFactory.CreateInstance(m_ChipRateButton);
            m_ChipRateButton.Name = "m_ChipRateButton";
            m_ChipRateButton.ButtonStyle = AppCommon.ActiveFunctionStyle.Action;
            m_ChipRateButton.LabelText1 = "Chip Rate";
            m_ChipRateButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ChipRate);
            this.Add(m_ChipRateButton);

            // Qof button
            _keyQof = SoftKeyInfoFactory.CreateInstance(_keyQof);
            _keyQof.Name = "_keyQof";
            _keyQof.ButtonStyle = BranchStyle.ActionAndBinaryToggle;
            _keyQof.LabelText1 = "Walsh Code";
            _keyQof.LabelText2 = "QOF";
            _keyQof.BranchContext = new SoftPanelActivationInfo(typeof(WalshCodeQofPanelInfo));
            this.Add(_keyQof);

            // The enable state is decided once, at construction; a later change of radio device
            // does not re-enable or disable the key.
            if (_radioDevice != null && _radioDevice.Value == RadioDevice.BTS)
            {
                _keyQof.Enabled = false;
            }

            // If gain button
            m_IfGainButton = SoftKeyInfoFactory.CreateInstance(m_IfGainButton);
            m_IfGainButton.Name = "m_IfGainButton";
            m_IfGainButton.LabelText1 = SoftpanelResources.IfGain;
            // Initial text before OnUpdateIfGain first runs.
            m_IfGainButton.Readback1 = "Low Gain";
            m_IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(CdpIfGainPanelInfo));
            // Hidden rather than removed when the hardware lacks IF gain, so the key layout stays
            // the same.
            m_IfGainButton.Visible = IoUtils.IFGainIsAvailable;
            if (_ifGainAutoState != null)
            {
                m_IfGainButton.SelectedBooleanParameter = _ifGainAutoState;
            }

            this.Add(m_IfGainButton);

            // Panel and child help topics are numbered in sequence from the panel's own topic; the
            // IF gain sub-panel reuses this key's topic.
            this.HelpContext = 26251;
            _keyQof.HelpContext = 26255;
            m_IfGainButton.HelpContext = 26256;
            m_AlphaButton.HelpContext = 26253;
            m_ChipRateButton.HelpContext = 26254;
            m_ActiveSetThresholdButton.HelpContext = 26252;
        } //// AddKeys

        /// <summary>
        /// On update ActiveSetThresholdAuto
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">EventArgs</param>
        private void OnActiveSetThresholdAutoValueChanged(object sender, EventArgs e)
        {
            // Reset dataText upon change from Auto to Man
            if (_activeSetThreshold != null && _activeSetThresholdAuto != null)
            {
                // In auto the threshold is chosen by the measurement, so a placeholder is shown
                // instead of a stale manual value.
                if (_activeSetThresholdAuto.Value)
                {                    
                    m_ActiveSetThresholdButton.DataText = "---";
                }
                else
                {                                        
                    // Manual mode shows the parameter's own string form of its current value.
                    m_ActiveSetThresholdButton.DataText = _activeSetThreshold.ToString();
                }
            }
        }

        /// <summary>
        /// On update QOF
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">EventArgs</param>
        private void OnQOFValueChanged(object sender, EventArgs e)
        {
            // Values 0 to 2 are echoed; any other value, negative or above 3 included, shows as
            // "3".
            if (_walshCodeQOF.Value == 0)
            {
                _keyQof.SupplementalText = "0";
            }
            else if (_walshCodeQOF.Value == 1)
            {
                _keyQof.SupplementalText = "1";
            }
            else if (_walshCodeQOF.Value == 2)
            {
                _keyQof.SupplementalText = "2";
            }
            else
            {
                _keyQof.SupplementalText = "3";
            }
        }

        /// <summary>
        /// On preset threshold changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">EventArgs</param>
        private void OnPresetThresholdValueChanged(object sender, EventArgs e)
        {
            // The preset may change the threshold without raising an auto-flag change, so the
            // shown value is cleared to the placeholder.
            m_ActiveSetThresholdButton.DataText = "---";
        }

        #endregion
    } // AdvancedPanelInfo class

    /// <summary>
    /// CDP IF gain popup panel
    /// </summary>
    internal class CdpIfGainPanelInfo : IfGainPanelInfo
    {
        /// <summary>
        /// Initializes a new instance of the CdpIfGainPanelInfo class.
        /// </summary>
        /// <param name="data">the data Dictionary</param>
        public CdpIfGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            // initialize for CDP help           
            this.HelpContext = 26256;
            // IfGainAuto, HighGain and LowGain come from the base panel; High and Low share one
            // help topic.
            IfGainAuto.HelpContext = 26257;
            HighGain.HelpContext = 26258;
            LowGain.HelpContext = 26258;
        } // CdpIfGain
    } // CdpIfGainPanelInfo class

    /// <summary>
    /// WalshCode QofPanelInfo class
    /// </summary>
    internal class WalshCodeQofPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// The 0 button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_keyfirst;
        
        /// <summary>
        /// The 1 button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_keysecond;

        /// <summary>
        /// The 2 button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_keythird;

        /// <summary>
        /// The 3 button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_keyforth;
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the WalshCodeQofPanelInfo class.
        /// </summary>
        /// <param name="data">the data Dictionary</param>
        public WalshCodeQofPanelInfo(IDataDictionary data) : base(data)
        {            
            // This panel takes no subscriptions; the selection state comes only from the one-of-N
            // binding set up in AddKeys.
            this.AddKeys();
        }

        #endregion

        #region private methods
        /// <summary>
        /// Add keys to this Panel and initialize metadata
        /// </summary>
        private void AddKeys()
        {
            this.Title = "Walsh Code QOF";
            this.Name = "_walshcode";
            this.HelpContext = 26255;
            // Create and initialize the 0 button
            this.m_keyfirst = this.AddOneOfN("m_keyfirst", "0");

            // Create and initialize the 1 button
            this.m_keysecond = this.AddOneOfN("m_keysecond", "1");

            // Create and initialize the 2 button
            this.m_keythird = this.AddOneOfN("m_keythird", "2");

            // Create and initialize the 3 button
            this.m_keyforth = this.AddOneOfN("m_keyforth", "3");

            // ButtonData is the value written to and matched against the bound QOF parameter, so
            // it must stay 0 to 3 in the same order as the labels.
            this.m_keyfirst.ButtonData = 0;
            this.m_keysecond.ButtonData = 1;
            this.m_keythird.ButtonData = 2;
            this.m_keyforth.ButtonData = 3;

            // associate the physical parameter QOF with the four keys
            OneOfNInfoList qof = new OneOfNInfoList(new[] { m_keyfirst, m_keysecond, m_keythird, m_keyforth });
            // If the QOF parameter is missing the binding is null, and the keys then only close
            // the panel.
            qof.BindParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.WalshCodeQOF);
            base.OneOfNInfoListCollection.Add(qof);
        } //// AddKeys

        /// <summary>
        /// Add OneOfN soft key to this Panel
        /// </summary>
        /// <param name="name">the name of this soft key</param>
        /// <param name="label">the label of this soft key</param>
        /// <param name="label2">the supplemental text of this soft key</param>
        /// <returns>newly created OneOfN soft key</returns>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo oneOfNSoftKey = null;

            oneOfNSoftKey = SoftKeyInfoFactory.CreateInstance(oneOfNSoftKey);
            oneOfNSoftKey.Name = name;

            // A second label switches the key to the bordered two-line style; the calls here never
            // pass it.
            if (label2 == null)
            {
                oneOfNSoftKey.ButtonStyle = AppCommon.ImmediateActionStyle.NoBorder;
                oneOfNSoftKey.LabelText1 = label;
            }
            else
            {
                oneOfNSoftKey.ButtonStyle = AppCommon.ImmediateActionStyle.Border;
                oneOfNSoftKey.LabelText1 = label;
                oneOfNSoftKey.LabelText2 = label2;
            }

            // Each selection returns to the calling panel; the value change itself is done by the
            // one-of-N binding.
            oneOfNSoftKey.Click = (sender, e) => this.Previous();

            this.Add(oneOfNSoftKey);
            return oneOfNSoftKey;
        } // AddOneOfN
        #endregion
    } // WalshCodeQofPanelInfo Class
} // Agilent.SA.Measurements.CodeDomainCdma2k
