/*
 * Reuses the generic SEM setup panel for TD-SCDMA. It sends the offset limits key to the TD-SCDMA
 * offset limits panel for this measurement, and it makes the limit state key visible and usable.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.FrameworkPresentation;
using Keysight.SA.Data.Limit;

namespace Agilent.SA.Measurements.Sem
{
    public class TdscdmaSemMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        public TdscdmaSemMeasSetupPanelInfo(IDataDictionary data, object[] arg) : base(data, arg)
        {
            OffsetLimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaOffsetLimitsPanelInfo), Meas);
            LimitStateButton.Visible = true;
            LimitStateButton.UserEnabled = true;
        }
    }    
}
