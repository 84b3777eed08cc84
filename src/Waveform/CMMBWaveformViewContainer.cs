using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// A wrapper class for CMMB's waveform view
    /// CMMB waveform panel is based on WaveformViewContainer, for CMMB will share 
    /// one same graph with DTMB. Expect some changes to meas bar and terminations
    /// </summary>
    public class CMMBWaveformViewContainer : Agilent.SA.Measurements.Waveform.WaveformViewContainer
    {
        #region Constructor
        /// <summary>
        /// Each DVB-family variant swaps in the DVBMon termination provider after the base
        /// constructor has run, so whatever provider the base installed is replaced for this
        /// screen.
        /// </summary>
        public CMMBWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            //change to a new termination provider
            TerminationProvider = new DVBMonTerminationProvider(theMeas.DataDictionary);

            // The Frequency panel opens first for CMMB, the same panel the Frequency hard key
            // opens below.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Kept only to call the base, so the freq, ampl, input/output and meas setup panels are
        /// still created; no CMMB-specific panel is added here.
        /// </summary>
        protected override void CreateSoftPanels()
        {
            //base will create freq, ampl, input/output and meas setup panels
            base.CreateSoftPanels();
        }
       
        protected override void CreateMeasurementBar()
        {
            // The "CMMB" label and flag pattern match the DTMB bar, as both standards share one
            // graph; keep the two in step when changing either.
            m_measBar = new DigitalVideoCommonMeasBar(m_parentMeas, "CMMB", false, false, true, false, true, true);
        }

        /// <summary>
        /// Adds keys to the measurement bar
        /// to switch keys between meas bars of different widths,
        /// the order in which keys are added should be same (Amplitude,
        /// Frequency, IF Gain Auto, IF Gain, adc dither)
        /// </summary>
        protected  override void InitializeMeasurementBar() 
        {
            // SafeGet is used so a missing parameter does not throw here; either parameter may
            // then be null when handed to the bar.
            IEnumParameter ifGainParam = DataDictionary.SafeGet<IEnumParameter>("WAV_IFGain");
            IBooleanParameter ifGainAutoParam = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // The IF gain keys go in before the value-changed events are wired, so the events can
            // cover every key that has been added.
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
        /// The container itself is passed as the single constructor argument of the amplitude
        /// panel.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            object[] cInfo = { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CMMBWaveformAmpYScalePanelInfo), cInfo));
        }
        #endregion
    }
}
