/*
 * Builds a one-key soft panel whose active-function key edits the integer parameter stored under
 * UncertaintyCalcSweepPoints. The constructor creates, labels and places the key, adds it to the
 * panel, and then makes it the panel's active function.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;

using AppCommon = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Child panel for points value parameter in the Parameters pane fly-out.
    /// </summary>
    public class SweepPointsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Created once in the constructor; the same instance is both a panel key and the
        /// ActiveFunction.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_PointsValueKey;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">data dictionary</param>
        public SweepPointsPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Points";

            HelpContext = 57028;

            m_PointsValueKey = SoftKeyInfoFactory.CreateInstance(m_PointsValueKey);
            m_PointsValueKey.Name = "m_PointsValueKey";
            m_PointsValueKey.Position = 0;
            m_PointsValueKey.SetMultilineLabels("Points");
            // Unlike the lower and upper panels, this key is bound to an IIntParameter, so the
            // point count is held as an integer.
            m_PointsValueKey.SelectedDataParameter =
                _dataDictionary.SafeGet<IIntParameter>(NameStrings.UncertaintyCalcSweepPoints);
            m_PointsValueKey.HelpContext = 57028;
            Add(m_PointsValueKey);

            ActiveFunction = m_PointsValueKey;
        }
    }
}
