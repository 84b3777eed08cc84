/*
 * Monitor-spectrum view container that uses a Cdma1xEVDOMeasBar as its measurement bar and sends
 * the Input/Output key to IOPanelInfo.
 */
using Agilent.SA.Application;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class Cdma1xevMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public Cdma1xevMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        protected override void CreateMeasurementBar()
        {
            m_measBar = new Cdma1xEVDOMeasBar(Measurement, false, true, true);// bool isOBW, bool hasBW, bool hasDetection
            // The bar is added to Controls first; only then are its value-change events hooked
            // through this container's EventConnectionManager.
            Controls.Add(m_measBar);
            ((Cdma1xEVDOMeasBar)m_measBar).InitializeValueChangedEvents(this.EventConnectionManager);
        }

        protected override void ProcessInputOutputKey()
        {
            // Opens IOPanelInfo with this container as its context, passing the InputFocus and Up
            // key states.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, Types.KeyState.InputFocus, null, Types.KeyState.Up));
        }
    }
}
