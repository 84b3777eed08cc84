/*
 * Abstract setup panel base that passes its data dictionary and arguments straight to the
 * multi-carrier setup panel.
 */
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Acpr
{
    public abstract class LteAdvMeasSetupPanelInfo : Acpr.McMeasSetupPanelInfo
    {
        #region Constructors
		public LteAdvMeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args) { }
        #endregion

    }
}
