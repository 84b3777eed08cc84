/*
 * Two classes for digital cable, labelled "DCTV". The view container uses a
 * DVBMonTerminationProvider over m_data and opens DVBFreqPanelInfo by default and on the Frequency
 * key. The Amplitude key opens DigitalCATVMonSpecAmpYScalePanelInfo, passing the container. That
 * panel keeps the base amplitude Y-scale setup but hides the Y-axis unit key.
 */
using Agilent.SA.Application;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class DigitalCATVMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public DigitalCATVMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            this.TerminationProvider = new DVBMonTerminationProvider(m_data);
            this.DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        protected override void CreateSoftPanels()
        {
            // This keeps only the base panel set.
            base.CreateSoftPanels();

        }

        protected override void CreateMeasurementBar()
        {
            // Unlike the CMMB, DTMB and DVB bars, this one is built from Measurement. Its flags
            // equal the DVB bar's: true, false, true, false, true, false.
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "DCTV", true, false, true, false, true, false);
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
            // The container is the sole constructor argument, handed through to
            // MonSpecAmpYScalePanelInfo.
            object[] args = new object[] { this };
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DigitalCATVMonSpecAmpYScalePanelInfo), args));
        }
        #endregion
    }
    public class DigitalCATVMonSpecAmpYScalePanelInfo : MonSpecAmpYScalePanelInfo
    {
        public DigitalCATVMonSpecAmpYScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }

        protected override void InitializePanel2()
        {
            base.InitializePanel2();
            // This is applied after the base initialization, so the unit key that step prepares
            // stays hidden here.
            _yAxisUnit.Visible = false;


        }
    }

}
