/*
 * Builds a one-key panel whose full-style active-function key edits the frequency parameter
 * UncertaintyCalcInstrumentFreq. The panel title comes from NameStrings, and both the panel and
 * the key use help key NFHM1_5 cast to int.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using AppCommon = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Child panel fly-out for instrument frequency.
    /// </summary>
    public class UncertaintyCalcInstFreqPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_InstFreqKey;

        public UncertaintyCalcInstFreqPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = NameStrings.UncertaintyCalcInstFreqTitle;
            HelpContext = (int) NFHelpKeys.NFHM1_5;
            m_InstFreqKey = SoftKeyInfoFactory.CreateInstance(m_InstFreqKey);
            m_InstFreqKey.ButtonStyle = AppCommon.ActiveFunctionStyle.Full;
            m_InstFreqKey.Name = "m_InstFreqKey";
            m_InstFreqKey.Position = 0;
            m_InstFreqKey.SetMultilineLabels("Instrument\nFrequency");
            m_InstFreqKey.SelectedDataParameter =
                _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.UncertaintyCalcInstrumentFreq);
            // The chained assignment sets the panel's HelpContext again to the same value and
            // copies it to the key, so both hold NFHM1_5.
            m_InstFreqKey.HelpContext = HelpContext = (int) NFHelpKeys.NFHM1_5;
            Add(m_InstFreqKey);

            // Makes the single key the panel's active function, after it has been added.
            ActiveFunction = m_InstFreqKey;
        }
    }
}
