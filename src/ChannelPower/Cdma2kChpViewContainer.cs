/*
 * Opens the Cdma2k measurement setup soft panel when the Meas Setup key is processed, passing the
 * current measurement with the activation info; everything else is inherited from
 * ChpViewContainer.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.CommonInterfaces;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.ChpBase;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Serialize;



namespace Agilent.SA.Measurements.ChannelPower
{
    public class Cdma2kChpViewContainer : ChpViewContainer
    {
        public Cdma2kChpViewContainer(IMeasurement theMeas, IApplicationView appView)
            : base(theMeas, appView)
        {
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Cdma2kMeasSetupPanelInfo), m_theMeasurement));
        }
    }
}
