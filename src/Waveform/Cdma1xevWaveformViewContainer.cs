/*
 * Adapts the waveform view container for 1xEV-DO. The measurement-setup key opens the 1xEV-DO
 * waveform setup panel for the parent measurement, and the input/output key opens the common I/O
 * panel with per-key states. The measurement bar is a 1xEV-DO bar.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Waveform
{
    public class Cdma1xevWaveformViewContainer : WaveformViewContainer
    {
        public Cdma1xevWaveformViewContainer(
            IMeasurement theMeas,
            IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.Waveform.Cdma1xevdoWaveformMeasSetupPanelInfo), m_parentMeas));
        }

        protected override void ProcessInputOutputKey()
        {
            // Passes this container and two key states to the I/O panel; what they do is up to
            // IOPanelInfo.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Visible, null, KeyState.Disabled));
        }

        protected override void CreateMeasurementBar()
        {
            m_measBar = new Cdma1xEVDOMeasBar(Measurement, true, true, true);
        }
    }
}
