/*
 * Waveform view for TD-SCDMA that routes the front-panel keys to TD-SCDMA panels and builds a
 * TdscdmaMeasBar. The Frequency key and the default panel both open the TD-SCDMA frequency panel.
 * Meas Setup opens the TD-SCDMA meas setup panel, whose Advanced key branches to the TD-SCDMA
 * advanced panel. Input/Output opens the I/O panel with fixed key states, and Trigger opens the
 * extended trigger panel.
 */
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Waveform
{
    public class TdscdmaWaveformViewContainer : WaveformViewContainer
    {
        #region Constructor

        public TdscdmaWaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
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
            m_measBar = new TdscdmaMeasBar(Measurement, true, true, true, true, true, false);
        }
        /// <summary>
        /// Create the soft panels
        /// </summary>
        protected override void CreateSoftPanels()
        {
            base.CreateSoftPanels();
            // This is set after base.CreateSoftPanels so that it replaces any default the base
            // chose. The frequency panel receives the parent measurement as its only argument.
            DefaultPanel = new SoftPanelActivationInfo(typeof(TdscdmaWaveformFreqPanelInfo), new object[] { m_parentMeas });
        }

        #endregion
        #region Common Front Panel Key processing
        /// <summary>
        /// Switch context to the Freq panel
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaWaveformFreqPanelInfo), new object[] { m_parentMeas }));
        }
        /// <summary>
        /// Make IO panel active
        /// </summary>
        protected override void ProcessInputOutputKey()
        {

            // The view itself comes first, followed by one Show and two Disabled key states for
            // the I/O panel's keys.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), 
                new object[] {this,KeyState.Show,KeyState.Disabled,KeyState.Disabled  }));
        }

        protected override void ProcessMeasSetupKey()
        {
            // The parent measurement is passed here and then forwarded unchanged to the advanced
            // panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaWaveformMeasSetupPanelInfo), new object[] { m_parentMeas }));

        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true,false,true }));
        }
        #endregion
    }
}
