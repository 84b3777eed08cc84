/*
 * Abstract waveform view container that routes the Trigger key to a TriggerPanelInfoEx panel over
 * DataDictionary, and the Frequency key to whatever activation info a subclass stores.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Waveform
{
	public abstract class McWaveformViewContainer : WaveformViewContainer
	{
		/// <summary>
		/// Passed as is to PanelBase.SetContext when Frequency is pressed.
		/// </summary>
		protected Agilent.SA.Application.SoftPanelActivationInfo FreqPanelActiveInfo
        {
            get;
            set;
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), DataDictionary, true, false, true));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

		public McWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView):base(theMeas, parentView)
		{
		}
	}
}
