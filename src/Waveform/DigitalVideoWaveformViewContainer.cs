using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// DVB waveform screen, sharing the DVB termination provider and the DVB frequency panel.
    /// </summary>
    public class DigitalVideoWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor
        /// <summary>
        /// The DVBMon termination provider overrides the base's provider once base construction is
        /// done.
        /// </summary>
        public DigitalVideoWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            //change to a new termination provider
            TerminationProvider = new DVBMonTerminationProvider(theMeas.DataDictionary);

            // The Frequency panel is the first panel shown.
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
            // The "DVB" bar takes the same flags as the DCTV bar; CMMB and DTMB use a different
            // pattern.
            m_measBar = new DigitalVideoCommonMeasBar(m_parentMeas, "DVB", true, false, true, false, true, false);
        }

        /// <summary>
        /// Adds keys to the measurement bar
        /// to switch keys between meas bars of different widths,
        /// the order in which keys are added should be same (Amplitude,
        /// Frequency, IF Gain Auto, IF Gain, adc dither)
        /// </summary>
        protected  override void InitializeMeasurementBar() 
        {
            // SafeGet lets either parameter come back null instead of throwing.
            IEnumParameter ifGainParam = DataDictionary.SafeGet<IEnumParameter>("WAV_IFGain");
            IBooleanParameter ifGainAutoParam = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // Adding the keys comes before wiring the value-changed events.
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
        /// The container itself is the only argument handed to the amplitude panel.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            object[] cInfo = { this };
            //we will reuse the dvb waveform amp panel
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBWaveformAmpYScalePanelInfo), cInfo));
        }
        #endregion
    }
}
