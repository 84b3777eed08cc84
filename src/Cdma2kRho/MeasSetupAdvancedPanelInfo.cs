/*
 * Builds the advanced measurement-setup soft panel. Its keys are bound to boolean, double and
 * frequency dictionary parameters that are looked up by name, and an IF gain key branches to
 * RhoIfGainPanelInfo. The IFGain boolean drives only the IF gain key's readback text.
 * OnUpdateIfGain applies that text after each change of the parameter and again on every
 * activation. Activation also re-fetches the active-threshold parameters, so that key follows what
 * the dictionary holds at the time.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    class MeasSetupAdvancedPanelInfo : SoftPanelInfo
    {
        #region Private members

        IActiveFunctionSoftKeyInfo m_AlphaButton;
        IActiveFunctionSoftKeyInfo m_ChipRateButton;
        IAutoOneOfNSoftKeyInfo m_IfGainButton;
        IRotarySoftKeyInfo m_keyEvmResultIqOffset;
        IRotarySoftKeyInfo m_keyRrcFilter;
        /// <summary>
        /// Read only to choose the IF gain readback text. The key itself is bound to the separate
        /// IFGainAuto parameter.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter _ifgainOnOff;
        IActiveFunctionSoftKeyInfo m_ActiveSetThresholdButton;
        IRotarySoftKeyInfo m_keyMultiChannelEstimator;

        #endregion

        #region Constructors
        /// <summary>
        /// The Default CTOR for MeasSetupAdvancedPanelInfo
        /// </summary>
        /// <param name="data">data dictionary</param>
        public MeasSetupAdvancedPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            _ifgainOnOff = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IFGain");

            AddKeys();

            // The handler is registered only after AddKeys has created m_IfGainButton, which it
            // writes to. Without an IFGain parameter no handler is registered, and the readback
            // stays at the "Low Gain" set in AddKeys.
            if (_ifgainOnOff != null)
            {
                AddEventInfo(_ifgainOnOff, OnUpdateIfGain, IDataDictionaryStrings.AfterValueChanged, true);
            }

            // On each activation the threshold key is re-bound to the current dictionary entries,
            // and the readback is refreshed from the current IFGain value.
            ActiveContext += delegate(object sender, EventArgs e)
            {
                m_ActiveSetThresholdButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Active Set Threshold");
                m_ActiveSetThresholdButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Active Set Threshold Auto");
                OnUpdateIfGain(sender, e);
            };
        }
        #endregion

        #region AddKeys
        /// <summary>
        /// True gives "High Gain" and false gives "Low Gain". A missing parameter leaves the
        /// readback untouched. The sender and args are ignored, so the method serves both as the
        /// change handler and as a direct call.
        /// </summary>
        void OnUpdateIfGain(object sender, EventArgs e)
        {
            if (_ifgainOnOff != null)
            {
                if (_ifgainOnOff.Value)
                {
                    m_IfGainButton.Readback1 = "High Gain";
                }
                else
                {
                    m_IfGainButton.Readback1 = "Low Gain";
                }
            }
        }

        /// <summary>
        /// Add keys 
        /// </summary>
        void AddKeys()
        {
            this.Name = "MeasSetupAdvanced";
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AdvancedTitle;      
            
            // Each key follows the same sequence: create, name, style, labels, bind, Add. The
            // order of the Add calls sets the order of keys on the panel.
            m_keyEvmResultIqOffset = SoftKeyInfoFactory.CreateInstance(m_keyEvmResultIqOffset);
            m_keyEvmResultIqOffset.Name = "m_keyEvmResultIqOffset";
            m_keyEvmResultIqOffset.ButtonStyle = RotaryStyle.TwoLabel;
            m_keyEvmResultIqOffset.LabelText1 = "EVM Result";
            m_keyEvmResultIqOffset.LabelText2 = "I/Q Offset";
            m_keyEvmResultIqOffset.AddElement("Include", "Exclude");
            var EVMResultEnum = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("EVM Result I/Q Offset Limit");
            m_keyEvmResultIqOffset.SelectedBooleanParameter = EVMResultEnum;
            this.Add(m_keyEvmResultIqOffset);
            
            m_ActiveSetThresholdButton = SoftKeyInfoFactory.CreateInstance(m_ActiveSetThresholdButton);
            m_ActiveSetThresholdButton.Name = "m_ActiveSetThresholdButton";
            m_ActiveSetThresholdButton.ButtonStyle = ActiveFunctionStyle.BinaryToggle;
            m_ActiveSetThresholdButton.BinaryLeftText = "Auto";
            m_ActiveSetThresholdButton.BinaryRightText = "Man";
            m_ActiveSetThresholdButton.LabelText1 = "Active Thresh";
            // The constructor's activation handler repeats these same two lookups.
            m_ActiveSetThresholdButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Active Set Threshold");
            m_ActiveSetThresholdButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Active Set Threshold Auto");
            this.Add(m_ActiveSetThresholdButton);

            m_keyRrcFilter = SoftKeyInfoFactory.CreateInstance(m_keyRrcFilter);
            m_keyRrcFilter.Name = "m_keyRrcFilter\t";
            m_keyRrcFilter.ButtonStyle = RotaryStyle.Regular;
            m_keyRrcFilter.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RrcFilter;
			m_keyRrcFilter.AddElement("On", "Off");
            // The parameter is looked up by the same resource string that serves as the key's
            // label.
            m_keyRrcFilter.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RrcFilter);

            // The key is added to the panel but starts hidden.
            m_keyRrcFilter.Visible = false;

            this.Add(m_keyRrcFilter);


            m_AlphaButton = SoftKeyInfoFactory.CreateInstance(m_AlphaButton);
            m_AlphaButton.Name = "m_AlphaButton";
            m_AlphaButton.ButtonStyle = ActiveFunctionStyle.Regular;
            m_AlphaButton.LabelText1 = "Filter Alpha";
            m_AlphaButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Alpha");
            this.Add(m_AlphaButton);

            m_ChipRateButton = SoftKeyInfoFactory.CreateInstance(m_ChipRateButton);
            m_ChipRateButton.Name = "m_ChipRateButton";
            m_ChipRateButton.ButtonStyle = ActiveFunctionStyle.Regular;
            m_ChipRateButton.LabelText1 = "Chip Rate";
            // Chip rate is bound to a frequency parameter, not a plain double.
            m_ChipRateButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Chip Rate");
            this.Add(m_ChipRateButton);
            // Keys added after this point start the next page.
            this.AddPageBreak();

            m_keyMultiChannelEstimator = SoftKeyInfoFactory.CreateInstance(m_keyMultiChannelEstimator);
            m_keyMultiChannelEstimator.Name = "m_keyMultiChannelEstimator";
            m_keyMultiChannelEstimator.ButtonStyle = RotaryStyle.TwoLabel;
            m_keyMultiChannelEstimator.LabelText1 = "Multi Channel";
            m_keyMultiChannelEstimator.LabelText2 = "Estimator";
            m_keyMultiChannelEstimator.AddElement("On", "Off");
            var multiChannelEstimatorEnum = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Multi Channel Estimator");
            m_keyMultiChannelEstimator.SelectedBooleanParameter = multiChannelEstimatorEnum;
            this.Add(m_keyMultiChannelEstimator);

            // The two blank keys sit between the estimator key and the IF gain key.
            this.AddBlankKey();
            this.AddBlankKey();

            m_IfGainButton = SoftKeyInfoFactory.CreateInstance(m_IfGainButton);
            m_IfGainButton.Name = "m_IfGainButton";
            m_IfGainButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.IfGain;
            // This readback is shown until OnUpdateIfGain overwrites it.
            m_IfGainButton.Readback1 = "Low Gain";
            m_IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoIfGainPanelInfo));
            m_IfGainButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IFGainAuto");
            // Visibility is decided once, at construction, from IoUtils.IFGainIsAvailable. The
            // activation handler does not re-evaluate it.
            m_IfGainButton.Visible = Agilent.SA.Utils.IoUtils.IFGainIsAvailable;
            Add(m_IfGainButton);

            // Help contexts are assigned only after every key exists.
            m_keyEvmResultIqOffset.HelpContext = 26381;
            m_IfGainButton.HelpContext = 26386;

            m_AlphaButton.HelpContext = 26383;
            m_ChipRateButton.HelpContext = 26384;
            m_ActiveSetThresholdButton.HelpContext = 26382;
            m_keyMultiChannelEstimator.HelpContext = 26385;

            this.HelpContext = 26380;
        }
        #endregion
    }
}
