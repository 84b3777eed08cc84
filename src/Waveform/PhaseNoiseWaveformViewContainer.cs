using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Waveform
{
    public class PhaseNoiseWaveformViewContainer:WaveformViewContainer
    {

       #region Constructor

        public PhaseNoiseWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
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
            // CarrierFreq naming on the bar matches the "Carrier Freq" label on the frequency
            // panel.
            m_measBar = new CommonMeasBar(Measurement, false, false, NameStringMeasBar.CarrierFreq, false);
        }

        /// <summary>
        /// Create the soft panels
        /// </summary>
        protected override void CreateSoftPanels()
        {
             // DefaultPanel is set after base.CreateSoftPanels, so it replaces any default the
             // base chose.
             base.CreateSoftPanels();

            // DefaultPanel is SoftPanelInfo or primitive types (string, etc)
            // Not the type.
            DefaultPanel = new SoftPanelActivationInfo(typeof (PhaseNoiseWaveformFreqPanelInfo), new object[] { m_parentMeas});

        }


        #endregion

        #region ProcessCommonFrontPanelKey

        /// <summary>
        /// Make the Frequency panel visible when processing the frequency hard key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
           // This uses the same panel and arguments as the default panel, so the hard key and the
           // first panel agree.
           PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PhaseNoiseWaveformFreqPanelInfo), new object[] { m_parentMeas }));
        }

        /// <summary>
        /// Make the Trigger panel active
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // The data dictionary is passed first, followed by the three trigger flags true,
            // false, true.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] {DataDictionary, true,false,true}));
        }

        #endregion

    }
}
