using System;

using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Waveform
{
	/// <summary>
    /// A wrapper class for IQAnalyzerWaveform's data views
	/// </summary>
	public class IQAnalyzerWaveformViewContainer : WaveformViewContainer
	{
		#region Data Variables

		/// <summary>
		/// Holds the measurement's data dictionary, captured at construction.
		/// </summary>
		IDataDictionary m_data;

		#endregion

		#region Constructor

		public IQAnalyzerWaveformViewContainer(IMeasurement theMeas,IApplicationView parentView)
			: base(theMeas,parentView)
		{
			m_data = theMeas.DataDictionary;
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Adds keys to the measurement bar
		/// </summary>
		protected  override void InitializeMeasurementBar()
		{
			// The base keys are added first, and the phase noise option is added after them.
			base.InitializeMeasurementBar();
			m_measBar.AddPhaseNoiseOpt(EventConnectionManager);
		}

		/// <summary>
		/// Initialize HelpID
		/// </summary>
		protected override void InitializeHelpID()
        {
            // The base help IDs are set first; only the frequency panel's ID is then replaced with
            // a single-entry array.
            base.InitializeHelpID();
            m_freqPanelHelpID = new int[1] { 5009 };
        }

		#region Front Panel Key controls

		/// <summary>
		/// Switch context to the Trigger panel
		/// </summary>
		protected  override void ProcessTriggerKey()
		{
			// Same trigger arguments as the WCDMA, WLAN and phase noise variants: the data
			// dictionary, then true, false, true.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), 
                new Object[] {DataDictionary, true, false, true}));
		}
		#endregion

		#endregion
    }
}
