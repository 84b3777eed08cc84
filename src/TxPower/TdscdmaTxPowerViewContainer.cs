/*
 * Shows the TD-SCDMA form of the transmit power view by passing MeasMode.TDSCDMA to the shared
 * container. It swaps in its own measurement bar and points the bandwidth, input/output, trigger
 * and measurement setup hard keys at their softkey panels.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.TxPowerDependent;
using Agilent.SA.Measurements.MeasDependent;

namespace Agilent.SA.Measurements.TxPower
{
    public class TdscdmaTxPowerViewContainer: TxPowerViewContainer
    {
        public TdscdmaTxPowerViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView, MeasMode.TDSCDMA)
        {

        }

        protected override void InitializeMeasBar()
        {
            // The bar is added between SuspendLayout and ResumeLayout. It must be set as
            // MeasurementBar before the cast, event wiring and associations that read it.
            m_measBar = new TdscdmaMeasBar(m_parentMeas, true, true, true, true, false, true);

            this.SuspendLayout();
            Controls.Add(m_measBar);
            Name = "TXP_ViewContainer";
            Size = new System.Drawing.Size(784, 536);
            ResumeLayout(false);

            MeasurementBar = m_measBar;
            ((CommonMeasBar)MeasurementBar).InitializeValueChangedEvents(EventConnectionManager);
            UpdateAssociations();
        }

        protected override void ProcessBWKey()
        {
            // The bandwidth key opens a blank panel rather than a bandwidth setup panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] {
                SoftpanelResources.BandWidth,
                8042
            }));
        }

         protected override void ProcessInputOutputKey()
        {
            // Only the first key state is enabled; the other four are hidden.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] {
                this, 
                KeyState.Enabled,
                KeyState.Hidden,
                KeyState.Hidden,
                KeyState.Hidden,
                KeyState.Hidden}));
        }

        protected override void ProcessTriggerKey()
        {
             PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true, false, true }));            
        }

        protected override void ProcessMeasSetupKey()
        {
            // The view container is passed as the only argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaMeasSetupPanelInfo), new object[] {this}));
        }
    }
}
