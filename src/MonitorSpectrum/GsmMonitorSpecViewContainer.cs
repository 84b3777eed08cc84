/*
 * GSM monitor-spectrum container. The caller supplies the default panel, the measurement bar is a
 * GsmMeasBar, and the Trigger key opens TriggerPanelInfoEx.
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
    public class GsmMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public GsmMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo defPanel)
            : base(theMeas, parentView)
        {
            this.DefaultPanel = defPanel;
        }

        protected override void CreateMeasurementBar()
        {
            m_measBar = new GsmMeasBar(Measurement);
            Controls.Add(m_measBar);
            // Unlike the CDMA containers, this calls InitializeValueChangedEvents on m_measBar
            // without a cast.
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
        }

        protected override void ProcessTriggerKey()
        {
            // This passes three flags to the activation info, not the container or any arguments.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }
        /// <summary>
        /// The empty override means pressing the Frequency key here does not run the base class
        /// handling.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
        }
  
    }
}
