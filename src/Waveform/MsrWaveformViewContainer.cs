using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Waveform
{
    public class MsrWaveformViewContainer : WaveformViewContainer
    {
        /// <summary>
        /// The same activation object is reused for every switch to the Freq panel.
        /// </summary>
        private SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        public MsrWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(MsrFreqPanelInfo), true);
            // The Freq panel opens by default when this container is shown.
            DefaultPanel = FreqPanelActiveInfo;
        }

        protected override void CreateMeasurementBar()
        {
            // create a MeasBar that has a Radix menu and no overlap menu
            m_measBar = new CommonMeasBar(Measurement, false, true, false);
        }

        // Overriding because default is external attenuator panel
        protected override void ProcessTriggerKey()
        {
            // The trigger key opens the extended trigger panel here.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx),
                        DataDictionary, true, false, true));
        }

        // Overriding so that we will always be on the Freq softpanel when we are asked to switch to the 
        // Freq softpanel back via hardkey or softkey.  Copied from the Generic Active container since the
        // base class implementation showed two clicks for when the Freq softpanel appeared.  
        protected override void ProcessFrequencyKey()
        {
          // Since the FreqPanelActiveInfo object gets reused every time the user activates the 
          // frequency panel... (which you should do as the info object should essentially be immutable)
          // just use it here.
          PanelBase.SetContext(FreqPanelActiveInfo);
        }
    }
}
