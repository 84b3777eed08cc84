/*
 * Builds the soft panel for next-peak criteria: three keys at positions 0 to 2, two of which pair
 * an on/off toggle with a numeric value and one that is a plain on/off rotary. Each key is bound
 * to a parameter looked up by name in the data dictionary, so the keys read and write those
 * parameters directly. All setup happens once from the constructor, and the excursion key becomes
 * the panel's active function.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    /// <summary> A panel for the soft panel information of next pk criteria</summary>
    /// 
    public class NextPkCriteriaPanelInfo : SoftPanelInfo
    {
        /// <summary>The button to turn the next peak excursion</summary>
        protected IActiveFunctionSoftKeyInfo m_pkExcursion;
        /// <summary>The button to turn the next peak threshold</summary>
        protected IActiveFunctionSoftKeyInfo m_pkThreshold;
        /// <summary>The button to turn the next peak threshold line</summary>
        protected IRotarySoftKeyInfo m_pkThresholdLine;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">dataDictionary</param>
        public NextPkCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Runs once per instance; the three key fields stay null until this call assigns them.
            InitializePanel();
        }

        /// <summary>
        /// private method to initialize the panel
        /// </summary>
        private void InitializePanel()
        {
            HelpContext = 47610;

            // Each field is still null when passed, so only its declared type reaches the factory;
            // the returned instance then replaces the field.
            m_pkExcursion = SoftKeyInfoFactory.CreateInstance(m_pkExcursion);
            m_pkThreshold = SoftKeyInfoFactory.CreateInstance(m_pkThreshold);
            m_pkThresholdLine = SoftKeyInfoFactory.CreateInstance(m_pkThresholdLine);

            m_pkExcursion.ButtonStyle = ActiveFunctionStyle.BooleanNumeric;
            m_pkExcursion.SetMultilineLabels(SoftpanelResources.PkExcursion);
            m_pkExcursion.BinaryLeftText = SoftpanelResources.On;
            m_pkExcursion.BinaryRightText = SoftpanelResources.Off;
            // The excursion value is a relative amplitude while the threshold below is an absolute
            // amplitude; each key also gets a separate boolean parameter for its on/off half.
            m_pkExcursion.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");
            m_pkExcursion.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_pkExcursion.Position = 0;
            m_pkExcursion.HelpContext = 47611;

            m_pkThreshold.ButtonStyle = ActiveFunctionStyle.BooleanNumeric;
            m_pkThreshold.SetMultilineLabels(SoftpanelResources.PkThreshold);
            m_pkThreshold.BinaryLeftText = SoftpanelResources.On;
            m_pkThreshold.BinaryRightText = SoftpanelResources.Off;
            m_pkThreshold.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PeakThreshold");
            m_pkThreshold.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PeakThresholdOn");
            m_pkThreshold.Position = 1;
            m_pkThreshold.HelpContext = 47612;

            m_pkThresholdLine.ButtonStyle = RotaryStyle.OnOffBinary;
            m_pkThresholdLine.SetMultilineLabels(SoftpanelResources.PkThresholdLine);
            // This element pair supplies the two labels of the rotary, which has no numeric value
            // and binds only the boolean line state.
            m_pkThresholdLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_pkThresholdLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_pkThresholdLine.Position = 2;
            m_pkThresholdLine.HelpContext = 47613;

            Add(m_pkExcursion);
            Add(m_pkThreshold);
            Add(m_pkThresholdLine);
            Name = "NextPkCriteriaPanelInfo";
            Title = SoftpanelResources.NextPeakCriteriaTitle;

            // Makes the excursion key, the one at position 0, the panel's active function.
            if (m_pkExcursion != null)
            {
                ActiveFunction = m_pkExcursion;
            }
        }
    }
}
