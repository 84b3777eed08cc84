using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.GuiFramework;
using Agilent.SA.Logging;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using GpsaTypes = Agilent.SA.GpsaTypes;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary> 
    /// View Container for the LTE Advanced Tx CHP Measurement
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]

#if LOGGER
    [TraceLog]
#endif
    public class LteAdvChpViewContainer : McChpViewContainer
    {
        /// <summary>
        /// Constructor for CHP spectrum measurement default view container.
        /// </summary>
        /// <param name="theMeas">This measurement</param>
        /// <param name="parentView">Set by code</param>
        /// <param name="freqPanelActiveInfo">Frequency panel activation info</param>
        public LteAdvChpViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo freqPanelActiveInfo)
            : base(theMeas, parentView, freqPanelActiveInfo)
        {
        }

        /// <summary>
        /// Create the Measurement Bar
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            switch (ParentView.Application.Name)
            {
                case "LTEADVFDD":
                    m_measBar = new Agilent.SA.Measurements.LteAdvMeasBar(Measurement, true, false);
                    break;

                case "LTEADVTDD":
                    m_measBar = new Agilent.SA.Measurements.TddLteAdvMeasBar(Measurement, true, false);
                    break;
            }
            Controls.Add(m_measBar);

            // Initialize Meas Bar value change connections
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }

    }
}
