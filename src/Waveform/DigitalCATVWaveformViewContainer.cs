using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// Digital CATV waveform screen, using the DVB termination provider and the DVB frequency
    /// panel.
    /// </summary>
    public class DigitalCATVWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor
        /// <summary>
        /// The DVBMon termination provider replaces the one set by the base constructor.
        /// </summary>
        public DigitalCATVWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            //change to a new termination provider
            TerminationProvider = new DVBMonTerminationProvider(theMeas.DataDictionary);

            // The Frequency panel opens first, the same panel the Frequency hard key opens.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }
        #endregion
        #region Overrides

        protected override void CreateSoftPanels()
        {
            //base will create freq, ampl, input/output and meas setup panels
            base.CreateSoftPanels();
        }
       
        protected override void CreateMeasurementBar()
        {
            // Uses the "DCTV" label with the same flag pattern as the DVB bar.
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "DCTV", true, false, true, false, true, false);
        }

        /// <summary>
        /// Adds keys to the measurement bar
        /// to switch keys between meas bars of different widths,
        /// the order in which keys are added should be same (Amplitude,
        /// Frequency, IF Gain Auto, IF Gain, adc dither)
        /// </summary>
        protected  override void InitializeMeasurementBar() 
        {
            // SafeGet avoids a throw when a parameter is absent, so null values can reach
            // AddIFGainState.
            IEnumParameter ifGainParam = DataDictionary.SafeGet<IEnumParameter>("WAV_IFGain");
            IBooleanParameter ifGainAutoParam = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // IF gain keys are added before event wiring so that the wiring sees them.
            m_measBar.AddIFGainState(ifGainParam, ifGainAutoParam, EventConnectionManager);
            (m_measBar as DigitalVideoCommonMeasBar).InitializeValueChangedEvents(EventConnectionManager);
        }

        /// <summary>
        /// Make the Frequency panel visible when processing the Frequency hard key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// The container is passed as the constructor argument of the DCTV amplitude panel, which
        /// hides the unit key.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            object[] cInfo = { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DigitalCATVWaveformAmpYScalePanelInfo), cInfo));
        }
        #endregion
    }
}
