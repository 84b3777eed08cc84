/*
 * Opens the Cdma1xev measurement setup soft panel when the Meas Setup key is processed; all other
 * channel power view behavior is inherited from ChpViewContainer.
 */
using Agilent.Sa.System;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Common;
using Agilent.SA.CommonInterfaces;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.ChpBase;
using Agilent.SA.Platform.Common;
using Agilent.SA.Serialize;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class Cdma1xevChpViewContainer : ChpViewContainer
    {
        public Cdma1xevChpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        protected override void ProcessMeasSetupKey()
        {
            // Replaces the base setup panel with Cdma1xevMeasSetupPanelInfo, and passes the
            // current measurement along with the activation info.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Cdma1xevMeasSetupPanelInfo), m_theMeasurement));
        }
    }
}
