using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Waveform
{
    public class WimaxOfdmaWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor
        public WimaxOfdmaWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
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
             // A WiMAX bar is created with its own flags.
             m_measBar = new WimaxMeasBar(Measurement, false, true, true);
        }

        /// <summary>
        /// Create the soft panels
        /// </summary>
        protected override void CreateSoftPanels()
        {
            // The default is set after base.CreateSoftPanels so the WiMAX frequency panel replaces
            // the base default.
            base.CreateSoftPanels();

            // DefaultPanel is SoftPanelInfo or primitive types (string, etc)
            // Not the type.
            DefaultPanel = new SoftPanelActivationInfo(typeof (WimaxWaveformFreqPanelInfo), new object[] { m_parentMeas});

        }
        #endregion
        #region ProcessCommonFrontPanelKey

        /// <summary>
        /// Make the Frequency panel visible when processing the frequency hard key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Matches the default panel and its arguments.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WimaxWaveformFreqPanelInfo), new object[] { m_parentMeas }));
        }
        #endregion
    }
}
