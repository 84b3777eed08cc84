/*
 * Waveform view for W-CDMA that swaps in a CommonMeasBar using the four-argument form. The Trigger
 * key opens the extended trigger panel, and all other keys and panels stay as the base defines
 * them.
 */
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Waveform
{
    public class WcdmaWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor
        public WcdmaWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {

        }
        #endregion
        #region Create Measurement Bar, Soft Panels

        /// <summary>
        /// Create the Measure Bar object
        /// </summary>
         protected override void CreateMeasurementBar()
        {
            m_measBar = new CommonMeasBar(Measurement, false, true, true, true);
        }
        #endregion
        #region ProcessCommonFrontPanelKey

        /// <summary>
        /// Make the Trigger panel active
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // The arguments are the data dictionary and then the flags true, false, true, the same
            // values the IQ analyzer and WLAN views pass.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), 
                new object[] { _dataDictionary, true, false, true }));
        }
        #endregion
    }
}
