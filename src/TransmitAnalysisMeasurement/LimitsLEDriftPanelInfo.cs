/*
 * Builds the LE Reference panel of four numeric limit keys, covering frequency drift and maximum
 * drift rate with an upper and a lower bound for each. Its layout matches the DH5 drift panel, but
 * the keys bind the LEDriftUpper, LEDriftLower, LEDriftRateUpper and LEDriftRateLower dictionary
 * parameters and use their own help contexts. The constructor lets the base class store the
 * dictionary and then calls InitializeSoftkeys, which reads it. Every key is configured completely
 * before any Add call, and the keys are added in Position order.
 */
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.FrameworkCore.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measure.BitwiseMeas;
    using Agilent.SA.Measurements.BiasAnalysisMeasurement;
    using Keysight.SA.Data;

    /// <summary>
    /// The panel's identity is fixed in the constructor, and it neither subscribes to nor updates
    /// from any parameter afterwards.
    /// </summary>
    internal class LimitsLEDriftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The drift keys show a single label line in the value-or-delta style.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_FreqDriftUpper;
        protected IActiveFunctionSoftKeyInfo m_FreqDriftLower;
        /// <summary>
        /// The rate keys split their caption into Max Drift Rate and Upper or Lower over two label
        /// lines.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateUpper;
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateLower;

        public LimitsLEDriftPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializeSoftkeys();

            Name = "LimitsDH5DriftPanelInfo";
            Title = "LE Reference";
            HelpContext = 36499;
        }

        private void InitializeSoftkeys()
        {
            // The fields are null when passed, so the factory works from their declared type
            // alone.
            m_FreqDriftUpper = SoftKeyInfoFactory.CreateInstance(m_FreqDriftUpper);
            m_FreqDriftLower = SoftKeyInfoFactory.CreateInstance(m_FreqDriftLower);
            m_MaxDriftRateUpper = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateUpper);
            m_MaxDriftRateLower = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateLower);

            m_FreqDriftUpper.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_FreqDriftUpper.Enabled = true;
            m_FreqDriftUpper.HelpContext = 36500;
            m_FreqDriftUpper.LabelText1 = "Freq Drift Upper";
            m_FreqDriftUpper.Name = "m_FreqDriftUpper";
            // Positions 0 to 3 place the drift keys before the rate keys on the panel.
            m_FreqDriftUpper.Position = 0;
            // The key edits the LEDriftUpper dictionary entry, and the key at position 1 pairs
            // with it through LEDriftLower.
            m_FreqDriftUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("LEDriftUpper");
            m_FreqDriftUpper.UserEnabled = true;
            m_FreqDriftUpper.Visible = true;

            m_FreqDriftLower.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_FreqDriftLower.Enabled = true;
            m_FreqDriftLower.HelpContext = 36501;
            m_FreqDriftLower.LabelText1 = "Freq Drift Lower";
            m_FreqDriftLower.Name = "m_FreqDriftLower";
            m_FreqDriftLower.Position = 1;
            m_FreqDriftLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("LEDriftLower");
            m_FreqDriftLower.UserEnabled = true;
            m_FreqDriftLower.Visible = true;

            m_MaxDriftRateUpper.ButtonStyle = ActiveFunctionStyle.MultipleLabels;
            m_MaxDriftRateUpper.Enabled = true;
            m_MaxDriftRateUpper.HelpContext = 36502;
            m_MaxDriftRateUpper.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateUpper.LabelText2 = "Upper";
            m_MaxDriftRateUpper.Name = "m_MaxDriftRateUpper";
            m_MaxDriftRateUpper.Position = 2;
            m_MaxDriftRateUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("LEDriftRateUpper");
            m_MaxDriftRateUpper.UserEnabled = true;
            m_MaxDriftRateUpper.Visible = true;

            m_MaxDriftRateLower.ButtonStyle = ActiveFunctionStyle.MultipleLabels;
            m_MaxDriftRateLower.Enabled = true;
            m_MaxDriftRateLower.HelpContext = 36503;
            m_MaxDriftRateLower.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateLower.LabelText2 = "Lower";
            m_MaxDriftRateLower.Name = "m_MaxDriftRateLower";
            m_MaxDriftRateLower.Position = 3;
            m_MaxDriftRateLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("LEDriftRateLower");
            m_MaxDriftRateLower.UserEnabled = true;
            m_MaxDriftRateLower.Visible = true;

            // The keys are added in the same order as their Position values, after all of their
            // properties have been assigned.
            Add(m_FreqDriftUpper);
            Add(m_FreqDriftLower);
            Add(m_MaxDriftRateUpper);
            Add(m_MaxDriftRateLower);
        }
    }
}
