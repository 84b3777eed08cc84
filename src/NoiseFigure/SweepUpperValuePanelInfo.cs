/*
 * Builds a one-key soft panel whose active-function key edits the double parameter stored under
 * UncertaintyCalcSweepParamUpper. The class is internal, and its constructor creates, labels and
 * places the key, adds it, and then makes it the active function.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using AppCommon = Agilent.SA.AppCommon;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Child panel for upper value parameter in the Parameters pane fly-out.
    /// </summary>
    internal class SweepUpperValuePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Created once in the constructor; the same instance is both a panel key and the
        /// ActiveFunction.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_UpperValueKey;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">data dictionary</param>
        public SweepUpperValuePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Upper";

            HelpContext = 57027;

            m_UpperValueKey = SoftKeyInfoFactory.CreateInstance(m_UpperValueKey);
            m_UpperValueKey.Name = "m_UpperValueKey";
            m_UpperValueKey.Position = 0;
            m_UpperValueKey.SetMultilineLabels("Upper");
            m_UpperValueKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamUpper);
            m_UpperValueKey.HelpContext = 57027;
            Add(m_UpperValueKey);

            // Runs after Add so the active function is a key the panel already holds.
            ActiveFunction = m_UpperValueKey;
        }
    }
}
