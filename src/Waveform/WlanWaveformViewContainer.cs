/*
 * Waveform view for WLAN that supplies a WlanMeasBar and opens the extended trigger panel when the
 * Trigger key is pressed. Every other key and panel is inherited from the base container.
 */
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Waveform
{
    public class WlanWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor

        public WlanWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }
        #endregion
        #region Measurement Bar
        /// <summary>
        /// Create the Measure Bar object
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            m_measBar = new WlanMeasBar(Measurement);
        }
        #endregion

        #region Common Front Panel Key processing

        #region Trigger Key


        /// <summary>
        /// Switch context to the Trigger panel
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // The layout is the data dictionary followed by three flags. The values match the IQ
            // analyzer and W-CDMA views, while GSM sets the second flag to true.
            object[] cInfo = { DataDictionary, true, false, true };
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), cInfo));
        }
        #endregion
        #endregion
    }
}
