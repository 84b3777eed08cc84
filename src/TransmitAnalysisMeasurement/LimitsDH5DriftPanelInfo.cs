/*
 * Builds a soft-key panel of four numeric limit keys for DH5 frequency drift and maximum drift
 * rate. Each key is bound to an upper or lower parameter fetched by name from the data dictionary.
 * The constructor passes the dictionary to the base class first, so the inherited _dataDictionary
 * is ready when InitializeSoftkeys runs. The keys are created, fully configured, and then added in
 * the order of their Position values, with the two drift keys first and the two rate keys after
 * them.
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
    /// Name, Title and help context are set once in the constructor, and nothing in this panel
    /// reacts to later parameter changes.
    /// </summary>
    internal class LimitsDH5DriftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The two drift keys use the value-or-delta style and a single label line.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_FreqDriftUpper;
        protected IActiveFunctionSoftKeyInfo m_FreqDriftLower;
        /// <summary>
        /// The rate keys use the MultipleLabels style because their caption is split over
        /// LabelText1 and LabelText2.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateUpper;
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateLower;

        public LimitsDH5DriftPanelInfo(IDataDictionary dd)
        :base(dd)
        {
            InitializeSoftkeys();

            Name = "LimitsDH5DriftPanelInfo";
            Title = "DH5";
            HelpContext = 36496;
        }

        private void InitializeSoftkeys()
        {
            // Each field is still null here, so the factory call sees only the field's declared
            // type, which decides the kind of key returned.
            m_FreqDriftUpper = SoftKeyInfoFactory.CreateInstance(m_FreqDriftUpper);
            m_FreqDriftLower = SoftKeyInfoFactory.CreateInstance(m_FreqDriftLower);
            m_MaxDriftRateUpper = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateUpper);
            m_MaxDriftRateLower = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateLower);

            m_FreqDriftUpper.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_FreqDriftUpper.Enabled = true;
            m_FreqDriftUpper.HelpContext = 36432;
            m_FreqDriftUpper.LabelText1 = "Freq Drift Upper";
            m_FreqDriftUpper.Name = "m_FreqDriftUpper";
            // Positions 0 to 3 across the four keys fix their slot order on the panel.
            m_FreqDriftUpper.Position = 0;
            // The key edits the DH5DriftUpper dictionary entry, and the lower key on position 1
            // pairs with it through DH5DriftLower.
            m_FreqDriftUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DH5DriftUpper");
            m_FreqDriftUpper.UserEnabled = true;
            m_FreqDriftUpper.Visible = true;

            m_FreqDriftLower.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_FreqDriftLower.Enabled = true;
            m_FreqDriftLower.HelpContext = 36433;
            m_FreqDriftLower.LabelText1 = "Freq Drift Lower";
            m_FreqDriftLower.Name = "m_FreqDriftLower";
            m_FreqDriftLower.Position = 1;
            m_FreqDriftLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DH5DriftLower");
            m_FreqDriftLower.UserEnabled = true;
            m_FreqDriftLower.Visible = true;

            m_MaxDriftRateUpper.ButtonStyle = ActiveFunctionStyle.MultipleLabels;
            m_MaxDriftRateUpper.Enabled = true;
            m_MaxDriftRateUpper.HelpContext = 36434;
            m_MaxDriftRateUpper.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateUpper.LabelText2 = "Upper";
            m_MaxDriftRateUpper.Name = "m_MaxDriftRateUpper";
            m_MaxDriftRateUpper.Position = 2;
            m_MaxDriftRateUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DH5DriftRateUpper");
            m_MaxDriftRateUpper.UserEnabled = true;
            m_MaxDriftRateUpper.Visible = true;

            m_MaxDriftRateLower.ButtonStyle = ActiveFunctionStyle.MultipleLabels;
            m_MaxDriftRateLower.Enabled = true;
            m_MaxDriftRateLower.HelpContext = 36435;
            m_MaxDriftRateLower.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateLower.LabelText2 = "Lower";
            m_MaxDriftRateLower.Name = "m_MaxDriftRateLower";
            m_MaxDriftRateLower.Position = 3;
            m_MaxDriftRateLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DH5DriftRateLower");
            m_MaxDriftRateLower.UserEnabled = true;
            m_MaxDriftRateLower.Visible = true;

            // The Add calls come only after every property of all four keys has been set, and they
            // follow the same order as Position 0 through 3.
            Add(m_FreqDriftUpper);
            Add(m_FreqDriftLower);
            Add(m_MaxDriftRateUpper);
            Add(m_MaxDriftRateLower);
        }
    }
}
