/*
 * Two classes for CMMB. The view container sets a DVBMonTerminationProvider built from m_data and
 * makes DVBFreqPanelInfo the default panel. Its measurement bar is a DigitalVideoCommonMeasBar
 * labelled "CMMB". The Frequency key opens DVBFreqPanelInfo, and the Amplitude key opens
 * CMMBMonSpecAmpYScalePanelInfo with the container as its argument. That panel class inherits the
 * amplitude Y-scale panel but hides the Y-axis unit key.
 */
using Agilent.SA.Application;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class CMMBMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public CMMBMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            this.TerminationProvider = new DVBMonTerminationProvider(m_data);
            this.DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        protected override void CreateSoftPanels()
        {
            // No panels are added beyond the base set.
            base.CreateSoftPanels();

        }

        protected override void CreateMeasurementBar()
        {
            // Built from m_monitorSpecMeas. The six flags match the DTMB container and differ from
            // the DVB and DCTV ones only in the first and last positions.
            m_measBar = new DigitalVideoCommonMeasBar(m_monitorSpecMeas, "CMMB", false, false, true, false,true,true);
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
            // The container goes in as the only constructor argument, and
            // CMMBMonSpecAmpYScalePanelInfo forwards it unchanged to its base.
            object[] args = new object[] { this };
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CMMBMonSpecAmpYScalePanelInfo), args));
       
        }
        #endregion
    }
    public class CMMBMonSpecAmpYScalePanelInfo : MonSpecAmpYScalePanelInfo
    {
        public CMMBMonSpecAmpYScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }

        protected override void InitializePanel2()
        {
            base.InitializePanel2();
            // This is hidden after the base setup, so the unit key from MonSpecAmpYScalePanelInfo
            // is not offered on this panel.
            _yAxisUnit.Visible = false;


        }
    }
}
