/*
 * Two classes for DVB. The view container uses a DVBMonTerminationProvider over m_data and sets
 * DVBFreqPanelInfo as both the default panel and the Frequency-key target. It shows a
 * DigitalVideoCommonMeasBar labelled "DVB", and the Amplitude key opens
 * DVBMonSpecAmpYScalePanelInfo. That panel hides the Y-axis unit key after the inherited amplitude
 * Y-scale setup.
 */
using Agilent.SA.Application;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class DigitalVideoMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public DigitalVideoMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            this.TerminationProvider = new DVBMonTerminationProvider(m_data);
            this.DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        protected override void CreateSoftPanels()
        {
            // Nothing is added to the base panels.
            base.CreateSoftPanels();

        }

        protected override void CreateMeasurementBar()
        {
            // Built from m_monitorSpecMeas, with flags matching the DCTV bar and differing from
            // CMMB and DTMB in the first and last positions.
            m_measBar = new DigitalVideoCommonMeasBar(m_monitorSpecMeas, "DVB", true, false, true, false,true,false);
            Controls.Add(m_measBar);
            ((DigitalVideoCommonMeasBar)m_measBar).InitializeValueChangedEvents(this.EventConnectionManager);
        }
        #region callback
        protected override void ProcessFrequencyKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }
        protected override void ProcessAmplitudeKey()
        {
            // This container is passed in as the panel's only constructor argument.
            object[] args = new object[] { this };
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBMonSpecAmpYScalePanelInfo), args));
        }
        #endregion
    }
    public class DVBMonSpecAmpYScalePanelInfo : MonSpecAmpYScalePanelInfo
    {
        public DVBMonSpecAmpYScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }

        protected override void InitializePanel2()
        {
            base.InitializePanel2();
            // This must follow base.InitializePanel2 so that the hide applies to the unit key the
            // base has set up.
            _yAxisUnit.Visible = false;


        }
    }
}
