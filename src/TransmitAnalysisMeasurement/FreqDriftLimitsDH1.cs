/*
 * Builds two soft-key panels, titled DH1 and DH3. Each panel exposes four limit parameters: upper
 * and lower frequency drift, and upper and lower maximum drift rate. Each constructor first builds
 * its keys from the data dictionary it receives through the base class. Only after that does it
 * set the panel's own name, title and help context. The two classes have the same layout and
 * differ only in the dictionary keys they bind (prefixed DH1 or DH3) and their help context
 * numbers, so an edit to one usually needs the same edit in the other.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Measurements.Common.MeasurementData;
using Agilent.SA.FrameworkPresentation.Common.Graphing;
using Agilent.SA.MeasCore;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Panel for the DH1 drift limits; its four keys take positions 0 to 3, with no page break.
    /// </summary>
    class LimitsDH1DriftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The four key fields are protected and stay null until InitializeSoftkeys assigns them.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_FreqDriftUpper;
        protected IActiveFunctionSoftKeyInfo m_FreqDriftLower;
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateUpper;
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateLower;

        /// <summary>
        /// The base constructor runs before this body, so the dictionary is in place when
        /// InitializeSoftkeys reads it; the panel name, title and help context are assigned only
        /// after the keys are built.
        /// </summary>
        public LimitsDH1DriftPanelInfo(IDataDictionary dd)
            : base(dd)
        {

            InitializeSoftkeys();
            Name = "LimitsDH1DriftPanelInfo";
            Title = "DH1";
            HelpContext = 36494;

        }

        /// <summary>
        /// Creates and configures each key, then adds all four in the same order as their Position
        /// values 0 to 3.
        /// </summary>
        private void InitializeSoftkeys()
        {
            // Each field is still null when passed here, since nothing has assigned it yet; the
            // returned instance replaces it.
            m_FreqDriftUpper = SoftKeyInfoFactory.CreateInstance(m_FreqDriftUpper);
            m_FreqDriftLower = SoftKeyInfoFactory.CreateInstance(m_FreqDriftLower);
            m_MaxDriftRateUpper = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateUpper);
            m_MaxDriftRateLower = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateLower);

            m_FreqDriftUpper.ButtonStyle = ActiveFunctionStyle.Parameter;
            m_FreqDriftUpper.Enabled = true;
            m_FreqDriftUpper.HelpContext = 36424;
            m_FreqDriftUpper.LabelText1 = "Freq Drift Upper";
            m_FreqDriftUpper.Name = "m_FreqDriftUpper";
            m_FreqDriftUpper.Position = 0;
            // The binding is a lookup by a plain string, so renaming the DH1DriftUpper entry
            // elsewhere breaks this key without any compile error.
            m_FreqDriftUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH1DriftUpper");
            m_FreqDriftUpper.UserEnabled = true;
            m_FreqDriftUpper.Visible = true;

            m_FreqDriftLower.ButtonStyle = ActiveFunctionStyle.Parameter;
            m_FreqDriftLower.Enabled = true;
            m_FreqDriftLower.HelpContext = 36425;
            m_FreqDriftLower.LabelText1 = "Freq Drift Lower";
            m_FreqDriftLower.Name = "m_FreqDriftLower";
            m_FreqDriftLower.Position = 1;
            m_FreqDriftLower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH1DriftLower");
            m_FreqDriftLower.UserEnabled = true;
            m_FreqDriftLower.Visible = true;

            // The two drift rate keys use the multiline style and split their label across
            // LabelText1 and LabelText2, while the two drift keys above set only LabelText1.
            m_MaxDriftRateUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_MaxDriftRateUpper.Enabled = true;
            m_MaxDriftRateUpper.HelpContext = 36426;
            m_MaxDriftRateUpper.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateUpper.LabelText2 = "Upper";
            m_MaxDriftRateUpper.Name = "m_MaxDriftRateUpper";
            m_MaxDriftRateUpper.Position = 2;
            m_MaxDriftRateUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH1DriftRateUpper");
            m_MaxDriftRateUpper.UserEnabled = true;
            m_MaxDriftRateUpper.Visible = true;

            m_MaxDriftRateLower.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_MaxDriftRateLower.Enabled = true;
            m_MaxDriftRateLower.HelpContext = 36427;
            m_MaxDriftRateLower.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateLower.LabelText2 = "Lower";
            m_MaxDriftRateLower.Name = "m_MaxDriftRateLower";
            m_MaxDriftRateLower.Position = 3;
            m_MaxDriftRateLower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH1DriftRateLower");
            m_MaxDriftRateLower.UserEnabled = true;
            m_MaxDriftRateLower.Visible = true;


            // Added in Position order, so the add sequence and the Position values agree.
            Add(m_FreqDriftUpper);
            Add(m_FreqDriftLower);
            Add(m_MaxDriftRateUpper);
            Add(m_MaxDriftRateLower);
            
        }
    }

    /// <summary>
    /// Panel for the DH3 drift limits, laid out exactly like the DH1 panel but bound to the
    /// DH3-prefixed dictionary entries and using its own help context numbers.
    /// </summary>
    class LimitsDH3DriftPanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_FreqDriftUpper;
        protected IActiveFunctionSoftKeyInfo m_FreqDriftLower;
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateUpper;
        protected IActiveFunctionSoftKeyInfo m_MaxDriftRateLower;

        /// <summary>
        /// As in the DH1 panel, the keys are built before Name, Title and HelpContext are set.
        /// </summary>
        public LimitsDH3DriftPanelInfo(IDataDictionary dd)
            : base(dd)
        {

            InitializeSoftkeys();
            Name = "LimitsDH3DriftPanelInfo";
            Title = "DH3";
            HelpContext = 36495;

        }

        private void InitializeSoftkeys()
        {
            // Each field is still null when passed in; the returned instance replaces it.
            m_FreqDriftUpper = SoftKeyInfoFactory.CreateInstance(m_FreqDriftUpper);
            m_FreqDriftLower = SoftKeyInfoFactory.CreateInstance(m_FreqDriftLower);
            m_MaxDriftRateUpper = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateUpper);
            m_MaxDriftRateLower = SoftKeyInfoFactory.CreateInstance(m_MaxDriftRateLower);

            m_FreqDriftUpper.ButtonStyle = ActiveFunctionStyle.Parameter;
            m_FreqDriftUpper.Enabled = true;
            m_FreqDriftUpper.HelpContext = 36428;
            m_FreqDriftUpper.LabelText1 = "Freq Drift Upper";
            m_FreqDriftUpper.Name = "m_FreqDriftUpper";
            m_FreqDriftUpper.Position = 0;
            // Only the dictionary keys and help contexts set this panel's keys apart from the DH1
            // panel's; the key Name strings are identical in both classes.
            m_FreqDriftUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH3DriftUpper");
            m_FreqDriftUpper.UserEnabled = true;
            m_FreqDriftUpper.Visible = true;

            m_FreqDriftLower.ButtonStyle = ActiveFunctionStyle.Parameter;
            m_FreqDriftLower.Enabled = true;
            m_FreqDriftLower.HelpContext = 36429;
            m_FreqDriftLower.LabelText1 = "Freq Drift Lower";
            m_FreqDriftLower.Name = "m_FreqDriftLower";
            m_FreqDriftLower.Position = 1;
            m_FreqDriftLower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH3DriftLower");
            m_FreqDriftLower.UserEnabled = true;
            m_FreqDriftLower.Visible = true;

            m_MaxDriftRateUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_MaxDriftRateUpper.Enabled = true;
            m_MaxDriftRateUpper.HelpContext = 36430;
            m_MaxDriftRateUpper.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateUpper.LabelText2 = "Upper";
            m_MaxDriftRateUpper.Name = "m_MaxDriftRateUpper";
            m_MaxDriftRateUpper.Position = 2;
            m_MaxDriftRateUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH3DriftRateUpper");
            m_MaxDriftRateUpper.UserEnabled = true;
            m_MaxDriftRateUpper.Visible = true;

            m_MaxDriftRateLower.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_MaxDriftRateLower.Enabled = true;
            m_MaxDriftRateLower.HelpContext = 36431;
            m_MaxDriftRateLower.LabelText1 = "Max Drift Rate";
            m_MaxDriftRateLower.LabelText2 = "Lower";
            m_MaxDriftRateLower.Name = "m_MaxDriftRateLower";
            m_MaxDriftRateLower.Position = 3;
            m_MaxDriftRateLower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("DH3DriftRateLower");
            m_MaxDriftRateLower.UserEnabled = true;
            m_MaxDriftRateLower.Visible = true;


            // Same add order as the DH1 panel, matching Position 0 to 3.
            Add(m_FreqDriftUpper);
            Add(m_FreqDriftLower);
            Add(m_MaxDriftRateUpper);
            Add(m_MaxDriftRateLower);

        }
    }
}
