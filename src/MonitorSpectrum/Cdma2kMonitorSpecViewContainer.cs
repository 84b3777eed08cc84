/*
 * Monitor-spectrum view container whose only change is its measurement bar. It uses a
 * Cdma2kMeasBar with the same three flags as the 1xEV-DO container.
 */
using Agilent.SA.Application;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class Cdma2kMonitorSpecViewContainer :MonitorSpecViewContainer
    {
        public Cdma2kMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {

        }

        protected override void CreateMeasurementBar()
        {
            m_measBar = new Cdma2kMeasBar(Measurement, false, true, true);// bool isOBW, bool hasBW, bool hasDetection
            // The bar's value-change events are wired through EventConnectionManager after the bar
            // joins Controls.
            Controls.Add(m_measBar);
            ((Cdma2kMeasBar)m_measBar).InitializeValueChangedEvents(this.EventConnectionManager);
        }

    }
}
