/*
 * Specializes the spurious emission view container for TD-SCDMA by overriding the base class's
 * hooks for the measurement bar and for the Input/Output, Meas Setup and Trigger keys. Each key
 * hook replaces the current soft panel through PanelBase.SetContext, naming a panel type and its
 * argument array.
 */
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Application.MeasurementBarBrowser;
using Agilent.SA.Measurements.SpuriousEmission;


namespace Agilent.SA.Measurements.SpuriousEmission
{
    public class TdscdmaSpuriousEmissionViewContainer : SpuriousEmissionViewContainer
    {
        public TdscdmaSpuriousEmissionViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        protected override void CreateMeasurementBar()
        {
            m_measBar = new TdscdmaMeasBar(this.Measurement, true, true, true, true);
        }


        protected override void ProcessInputOutputKey()
        {
            // The argument array begins with this container and then lists five key states: the
            // first is Enabled and the other four are Restricted.
            PanelBase.SetContext( 
                new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] { this,
                                            KeyState.Enabled, KeyState.Restricted,
                                            KeyState.Restricted, KeyState.Restricted, KeyState.Restricted }));
        }


        protected override void ProcessMeasSetupKey()
        {
            // This container is the only argument. TdscdmaMeasSetupPanelInfo passes the args to
            // its base constructor, and its Range Preset key later forwards the measurement it
            // inherits.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaMeasSetupPanelInfo), new object[] { (this) }));
        }


        /// <summary>
        /// Provides the hook for showing the Trigger panel.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true, false, true }));
        }
    }
}
