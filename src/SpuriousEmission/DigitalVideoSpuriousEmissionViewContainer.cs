/*
 * Adapts the spurious emission view container for digital video. It installs a digital video
 * measurement bar and sends the default, Meas Setup and Frequency panels to the DVB-specific panel
 * types.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Measurements.ListPowerStep;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.VsaResources;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    public class DigitalVideoSpuriousEmissionViewContainer : SpuriousEmissionViewContainer
	{
        public DigitalVideoSpuriousEmissionViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
		{
		}

        protected override void CreateMeasurementBar()
        {
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "DVB", true, false, true, false, true, false);
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The container itself is passed as the panel's constructor argument, both here and
            // for the Meas Setup key.
            this.DefaultPanel = new SoftPanelActivationInfo(typeof(DigitalVideoSpurMeasSetupPanelInfo), new object[] { this });
        }
        protected override void ProcessFrequencyKey()
        {
            // Replaces the base frequency handling with the DVB frequency panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// Processes the measurment setup key.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DigitalVideoSpurMeasSetupPanelInfo), new object[] { this }));
        }

	}
}
