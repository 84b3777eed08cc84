/*
 * Hosts the TD-SCDMA SEM view. It installs a TD-SCDMA measurement bar and routes the Input/Output,
 * Meas Setup and Trigger keys to their soft panels with mode-specific arguments.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Sem
{
    public class TdscdmaSemMeasurementViewContainer : SemMeasurementViewContainer
    {
        public TdscdmaSemMeasurementViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView, MeasMode.TDSCDMA)
        {
        }

        protected override void CreateMeasurementBar()
        {
            // The bar is created with the radio standard off, radio device and channel frequency
            // on, and IF gain off, so the IF gain cell is blanked.
            this.m_measBar = new TdscdmaSemMeasBar(m_SemMeas, false, true, true, false);
            this.Controls.Add(this.m_measBar);
            this.MeasurementBar = this.m_measBar;
        }

        protected override void ProcessInputOutputKey()
        {
            // The first of the five key states is SELECTED, so that key starts out highlighted and
            // the other four are normal.
            PanelBase.SetContext(new SoftPanelActivationInfo(
                      typeof(IOPanelInfo),
                      new object[] { this, KeyState.SELECTED, KeyState.NORMAL, KeyState.NORMAL, KeyState.NORMAL, KeyState.NORMAL }));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                                      typeof(TdscdmaSemMeasSetupPanelInfo), m_SemMeas));
        }

        protected override void ProcessTriggerKey()
        {
            // These three flags are passed to the trigger panel unchanged.
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(TriggerPanelInfoEx),
                new object[] { true, false, true }));
        }
    }
}
