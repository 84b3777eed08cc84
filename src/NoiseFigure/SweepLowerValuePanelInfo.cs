/*
 * Builds a one-key soft panel whose active-function key edits the double parameter stored under
 * UncertaintyCalcSweepParamLower in the data dictionary. The constructor creates, labels and
 * places the key, adds it to the panel, and then makes it the panel's active function.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using AppCommon = Agilent.SA.AppCommon;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Child panel for lower value parameter in the Parameters pane fly-out.
    /// </summary>
    public class SweepLowerValuePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Created once in the constructor; the same instance is both a panel key and the
        /// ActiveFunction.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_LowerValueKey;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">data dictionary</param>
        public SweepLowerValuePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Lower";

            HelpContext = 57026;

            m_LowerValueKey = SoftKeyInfoFactory.CreateInstance(m_LowerValueKey);
            m_LowerValueKey.Name = "m_LowerValueKey";
            m_LowerValueKey.Position = 0;
            m_LowerValueKey.SetMultilineLabels("Lower");
            m_LowerValueKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamLower);
            m_LowerValueKey.HelpContext = 57026;
            Add(m_LowerValueKey);

            // Runs after Add so the active function is a key the panel already holds.
            ActiveFunction = m_LowerValueKey;
        }
    }
}
