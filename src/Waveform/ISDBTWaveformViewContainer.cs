using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
    public class ISDBTWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor
        /// <summary>
        /// The DVBMon termination provider replaces the base provider once base construction is
        /// done.
        /// </summary>
        public ISDBTWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            //change to a new termination provider
            TerminationProvider = new DVBMonTerminationProvider(theMeas.DataDictionary);

            // The Frequency panel is the one shown first.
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
            // Unlike the other digital video bars, this one passes only four flags after the
            // "ISDB-T" label.
            m_measBar = new DigitalVideoCommonMeasBar((Measurement), "ISDB-T", true, false, true, false);
        }

        /// <summary>
        /// Adds keys to the measurement bar
        /// to switch keys between meas bars of different widths,
        /// the order in which keys are added should be same (Amplitude,
        /// Frequency, IF Gain Auto, IF Gain, adc dither)
        /// </summary>
        protected  override void InitializeMeasurementBar() 
        {
            // SafeGet returns null instead of throwing when a parameter is missing.
            IEnumParameter ifGainParam = DataDictionary.SafeGet<IEnumParameter>("WAV_IFGain");
            IBooleanParameter ifGainAutoParam = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // Keys are added before the value-changed events are wired.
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
        /// The container itself is the argument for the ISDB-T amplitude panel.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            object[] cInfo = { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ISDBTWaveformAmpYScalePanelInfo), cInfo));
        }
        #endregion
    }
}
