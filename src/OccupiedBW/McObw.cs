using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.FrameworkCore;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
    // LTE ADVANCED UL - subclass from main OBW and override as needed
    public class LteAdvObwViewContainer : McObwViewContainer
    {
        // Constructor
        public LteAdvObwViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
        }

        // Initialize panels - override & use LteAdvFreqPanelInfo
        protected override void InitializePanels()
        {
            // Frequency panel uses LteAdvFreqPanelInfo with both flags false; the TDD subclass
            // differs only in the second flag. The same info is kept as the default panel.
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(LteAdvFreqPanelInfo), false, false);
            DefaultPanel = FreqPanelActiveInfo;
        }

        // Create meas bar - override to use the LTE advanced meas bar
        protected override void CreateMeasBar(IEnumParameter measMode)
        {
            // The measMode argument is not used here; the bar is always the LTE-Advanced one.
            m_measBar = new LteAdvMeasBar(m_theMeasurement, true, false);
        }

        // Process measurement setup key - override to remove ParallelCC controls for LTE adv UL
        protected override void ProcessMeasSetupKey()
        {
            // Only the plain OBW setup panel is shown, bound to the measurement, so no ParallelCC
            // controls appear in this mode.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McObwMeasSetupPanelInfo), m_theMeasurement));
        }

        // Process span key - override to remove saad
        protected override void ProcessSpanKey()
        {
            // Span panel is bound to this view container, not to the measurement.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McObwSpanPanelInfo), this));
        }
    }
    // LTE ADVANCED UL - subclass from main OBW and override as needed
    public class TddLteAdvObwViewContainer : LteAdvObwViewContainer
    {
        // Constructor
        public TddLteAdvObwViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
        }

        protected override void InitializePanels()
        {
            // Same as the FDD panel except the second flag is true, the only panel difference for
            // TDD.
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(LteAdvFreqPanelInfo), false,true);
            DefaultPanel = FreqPanelActiveInfo;
        }

        protected override void CreateMeasBar(IEnumParameter measMode)
        {
            // TDD gets its own meas bar with the same flags as the FDD one.
            m_measBar = new TddLteAdvMeasBar(m_theMeasurement, true, false);
        }
    }
}
