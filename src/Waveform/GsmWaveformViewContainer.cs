/*
 * Adapts the shared waveform view to GSM by swapping in a GSM measurement bar, taking the default
 * soft panel from whoever constructs the view, and opening the extended trigger panel with its own
 * flags. The Frequency hard key is overridden to do nothing, so it never switches panels.
 */
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Waveform
{
    public class GsmWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor

        public GsmWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView,
            SoftPanelActivationInfo defPanel)
            : base(theMeas, parentView)
        {
            // The caller picks the first panel shown, so this container has no fixed default of
            // its own.
            DefaultPanel = defPanel;
        }
        #endregion
        #region Measurement Bar
        /// <summary>
        /// Create the Measure Bar object
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            m_measBar = new GsmMeasBar(Measurement);
        }
        #endregion

        #region Common Front Panel Key processing

        #region Trigger Key


        /// <summary>
        /// Switch context to the Trigger panel
        /// </summary>
        protected  override void ProcessTriggerKey()
        {
           
            // The data dictionary is followed by three flags. Here the second flag is true, while
            // the IQ analyzer, phase noise, W-CDMA and WLAN views pass false.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), 
                new object [] {DataDictionary, true, true, true}));
         }
        #endregion

        #region Frequency Key

        /// <summary>
        /// The Frequency key does not switch panels
        /// </summary>
        protected  override void ProcessFrequencyKey()
        {
        }

        #endregion

        #endregion
    }
}
