/*
 * Builds the "Advanced" soft-key panel with two branch keys: one opens FreqConversionTypePanelInfo
 * and the other opens PhaseNoiseOptionPanelInfo. The constructor fetches the "Freq Conversion
 * Type" and "Phase Noise Opt" enum parameters, builds and positions the keys, then subscribes to
 * value changes on both parameters. Each handler casts the new parameter value to its enum and
 * rewrites the matching key's supplemental text, so the key shows the current setting under its
 * label.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class AdvancedPanelInfo : SoftPanelInfo
    {
        public AdvancedPanelInfo(IDataDictionary dd, Object[] args)
            : this(dd)
        {
        }
        public AdvancedPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            
            // This must run before the AddEventInfo calls, because it assigns m_FreqConversion and
            // m_PhaseNoiseOpt, which those calls register against.
            InitializeComponent();
            base.AddEventInfo(m_FreqConversion, this.FreqConversionParamValueChanged, "AfterValueChanged", true);
            base.AddEventInfo(m_PhaseNoiseOpt, this.PhaseNoiseOptionParamValueChanged, "AfterValueChanged", true);
            this.Name = "Advanced";
            this.Title = SoftpanelResources.Advanced;
            this.HelpContext = 18073;

        }
        /// <summary>
        /// Both keys start with supplemental text Auto and Normal, which is what they show until
        /// the first AfterValueChanged event arrives.
        /// </summary>
        private void InitializeComponent()
        {
            m_FreqConversion = _dataDictionary.SafeGet<IEnumParameter>("Freq Conversion Type");
            m_PhaseNoiseOpt = _dataDictionary.SafeGet<IEnumParameter>("Phase Noise Opt");
            m_FreqConversionType = SoftKeyInfoFactory.CreateInstance(m_FreqConversionType);
            m_PhaseNoiseOption = SoftKeyInfoFactory.CreateInstance(m_PhaseNoiseOption);

            // FreqConversionType
            // 
            m_FreqConversionType.ButtonStyle = BranchStyle.FrequencyDependent;
            m_FreqConversionType.Enabled = true;
            m_FreqConversionType.KeyState = SoftKeyStates.Normal;
            m_FreqConversionType.SetMultilineLabels(SoftpanelResources.FreqConversion);
            m_FreqConversionType.Name = "m_freqConversionType";
            m_FreqConversionType.Position = 0;
            m_FreqConversionType.SetMultilineSupplemental(SoftpanelResources.Auto);
            m_FreqConversionType.UserEnabled = false;
            m_FreqConversionType.Visible = true;
            m_FreqConversionType.BranchContext = new SoftPanelActivationInfo(typeof(FreqConversionTypePanelInfo));
            m_FreqConversionType.HelpContext = 18074;

            Add(m_FreqConversionType);

            //
            // PhaseNoiseOpt
            //
            m_PhaseNoiseOption.ButtonStyle = BranchStyle.FrequencyDependent;
            m_PhaseNoiseOption.Enabled = true;
            m_PhaseNoiseOption.KeyState = SoftKeyStates.Normal;
            m_PhaseNoiseOption.SetMultilineLabels(SoftpanelResources.PhaseNoiseOption);
            m_PhaseNoiseOption.Name = "m_PhaseNoiseOption";
            m_PhaseNoiseOption.Position = 1;
            m_PhaseNoiseOption.SetMultilineSupplemental(SoftpanelResources.Normal);
            m_PhaseNoiseOption.UserEnabled = false;
            m_PhaseNoiseOption.Visible = true;
            m_PhaseNoiseOption.BranchContext = new SoftPanelActivationInfo(typeof(PhaseNoiseOptionPanelInfo));
            m_PhaseNoiseOption.HelpContext = 18075;

            Add(m_PhaseNoiseOption);

        }

        #region  Event Handlers
        void FreqConversionParamValueChanged(object sender, System.EventArgs e)
        {
            // The cast assumes the parameter's Value holds a Types.FreqConversionType.
            Types.FreqConversionType val = (Types.FreqConversionType)m_FreqConversion.Value ;
            ChangeFreqConversionType(val);
        }

        void PhaseNoiseOptionParamValueChanged(object sender, System.EventArgs e)
        {
            Types.PhaseNoiseOption val = (Types.PhaseNoiseOption)m_PhaseNoiseOpt.Value;
            ChangePhaseNoiseOption(val);
        }

        void ChangeFreqConversionType(Types.FreqConversionType val)
        {
            // For example, SingleLowSideLO shows SingleLowSide. Any value that is not listed falls
            // back to the Auto text, the same as the Auto case.
            switch (val)
            {
                case Types.FreqConversionType.Auto:
                    m_FreqConversionType.SetMultilineSupplemental(SoftpanelResources.Auto);
                    break;
                case Types.FreqConversionType.SingleHighSideLO:
                    m_FreqConversionType.SetMultilineSupplemental(SoftpanelResources.SingleHighSide);
                    break;
                case Types.FreqConversionType.SingleLowSideLO:
                    m_FreqConversionType.SetMultilineSupplemental(SoftpanelResources.SingleLowSide);
                    break;
                case Types.FreqConversionType.ImageProtectScan:
                    m_FreqConversionType.SetMultilineSupplemental(SoftpanelResources.ImageProtect);
                    break;
                default:
                    m_FreqConversionType.SetMultilineSupplemental(SoftpanelResources.Auto);
                    break;
            }
        }

        /// <summary>
        /// WideOffsetPhaseNoiseOpt shows the short BestWideOffsetNoiseShort text, not the longer
        /// BestWideoffsetPhNoise label used on the selection panel's key.
        /// </summary>
        void ChangePhaseNoiseOption(Types.PhaseNoiseOption val)
        {
            switch (val)
            {
                case Types.PhaseNoiseOption.Normal:
                    m_PhaseNoiseOption.SetMultilineSupplemental(SoftpanelResources.Normal);
                    break;
                case Types.PhaseNoiseOption.WideOffsetPhaseNoiseOpt:
                    m_PhaseNoiseOption.SetMultilineSupplemental(SoftpanelResources.BestWideOffsetNoiseShort);
                    break;
                default:
                    m_FreqConversionType.SetMultilineSupplemental(SoftpanelResources.Normal);
                    break;
            }
        }
        #endregion

        #region  Member Variables
        /// <summary>
        /// These are the branch keys on this panel, at positions 0 and 1, and their supplemental
        /// text follows the parameters below.
        /// </summary>
        private IBranchSoftKeyInfo m_FreqConversionType;
        private IBranchSoftKeyInfo m_PhaseNoiseOption;
        /// <summary>
        /// These are the parameters watched for AfterValueChanged; they are set in
        /// InitializeComponent.
        /// </summary>
        private IEnumParameter m_FreqConversion;
        private IEnumParameter m_PhaseNoiseOpt;
        #endregion
    }
}
