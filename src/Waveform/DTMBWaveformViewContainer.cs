using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// A wrapper class for DTMB's waveform view
    /// DTMB waveform panel is based on WaveformViewContainer, for DTMB will share 
    /// one same graph with CMMB. Expect some changes to meas bar and terminations
    /// </summary>
    public class DTMBWaveformViewContainer : Agilent.SA.Measurements.Waveform.WaveformViewContainer
    {
        #region Constructor
        /// <summary>
        /// The DVBMon termination provider replaces the base provider after the base constructor
        /// has run.
        /// </summary>
        public DTMBWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            //change to a new termination provider
            TerminationProvider = new DVBMonTerminationProvider(theMeas.DataDictionary);

            // The Frequency panel is the default panel, the same one the Frequency hard key opens.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }
        #endregion
        #region Overrides

        protected override void CreateSoftPanels()
        {
            //base will create freq, ampl, input/output and meas setup panels
            base.CreateSoftPanels();
        }
       
        /// <summary>
        /// Unlike the other digital video variants, this one also adds the bar to Controls itself.
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            // The flag pattern and "DTMB" label mirror the CMMB bar, since the two share one
            // graph.
            m_measBar = new DigitalVideoCommonMeasBar(m_parentMeas, "DTMB", false, false, true, false, true, true);

            Controls.Add(m_measBar);
        }

        /// <summary>
        /// Adds keys to the measurement bar
        /// to switch keys between meas bars of different widths,
        /// the order in which keys are added should be same (Amplitude,
        /// Frequency, IF Gain Auto, IF Gain, adc dither)
        /// </summary>
        protected  override void InitializeMeasurementBar() 
        {
            // SafeGet may yield null for either parameter, and those values are passed on
            // unchecked.
            IEnumParameter ifGainParam = DataDictionary.SafeGet<IEnumParameter>("WAV_IFGain");
            IBooleanParameter ifGainAutoParam = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // The IF gain keys must exist before the value-changed events are initialized.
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
        /// The container is passed as the constructor argument of the DTMB amplitude panel.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            object[] cInfo = { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DTMBWaveformAmpYScalePanelInfo), cInfo));
        }
        #endregion
    }
}
