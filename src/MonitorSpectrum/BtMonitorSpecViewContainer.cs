/*
 * Builds the view container for the BT monitor spectrum measurement and swaps in BT-specific
 * panels and a measurement bar. The Frequency key and the default panel both open the
 * BtFrequencyPanelInfo panel, and the Trigger key opens TriggerPanelInfoEx. The Amplitude key
 * opens an amplitude panel that hides the microwave path control.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class BTMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public BTMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The default panel is built the same way ProcessFrequencyKey builds it, so the
            // frequency panel comes up first.
            DefaultPanel = new SoftPanelActivationInfo(typeof(BtFrequencyPanelInfo), _dataDictionary, _measurement);            
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }

        protected override void CreateMeasurementBar()
        {
            // The cast below works because the bar created here is a BluetoothMeasBar even though
            // m_measBar has the base type; its value-changed events are wired through the
            // container's EventConnectionManager.
            m_measBar = new BluetoothMeasBar(Measurement);
            Controls.Add(m_measBar);
            ((BluetoothMeasBar)m_measBar).InitializeValueChangedEvents(EventConnectionManager);
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BtFrequencyPanelInfo), _dataDictionary, _measurement));
        }

        protected override void ProcessAmplitudeKey()
        {
            // The container itself is the only entry in the argument array handed to the
            // activation info.
            object[] args = { this };

            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BtMonSpecAmpYScalePanelInfo), args));

        }
    }

    /// <summary>
    /// An amplitude Y-scale panel that differs from its base only in hiding the microwave path
    /// control.
    /// </summary>
    public class BtMonSpecAmpYScalePanelInfo : MonSpecAmpYScalePanelInfo
    {
        public BtMonSpecAmpYScalePanelInfo( Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs) { }

        protected override void Initialize()
        {
            // The base must build its controls first so that _microwavePathControl exists before
            // it is hidden.
            base.Initialize();

            //No microwave path
            _microwavePathControl.Visible = false;           
        }
    }
}
