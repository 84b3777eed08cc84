/*
 * Specializes monitor-spectrum view containers for several signal standards by overriding the base
 * container's hooks for the measurement bar and the soft-key panels. Every CreateMeasurementBar
 * override builds a standard-specific bar, adds it to Controls and then wires its value-changed
 * events through EventConnectionManager. Key handlers call PanelBase.SetContext with a
 * SoftPanelActivationInfo that names a panel type and the arguments passed to it. Two LTE-Advanced
 * containers derive from the multi-carrier container and hand a frequency-panel activation through
 * to it.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Keysight.SA.GraphicDisplay;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.TMFramework.PresentationCommon;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.Input.Shared;
using Agilent.SA.Measurements;
using Xsa.Measurement.Core;
using TraceData = Agilent.SA.Graph.TraceData;
using Xsa.Functional.Utility;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.Measurements.MultiCarrier;
using Agilent.SA.Vsa.SpectrumAnalyzer;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class ISDBTMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public ISDBTMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // DefaultPanel is set here to a bare panel type, while the phase noise container sets
            // a full activation info with arguments.
            TerminationProvider = new DVBMonTerminationProvider(m_data);
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        protected override void CreateSoftPanels()
        {
            // Only the base panels are created; nothing specific to ISDB-T is added.
            base.CreateSoftPanels();
        }

        protected override void CreateMeasurementBar()
        {
            // The bar receives the standard name as text, and the event wiring below goes through
            // a cast to DigitalVideoCommonMeasBar.
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "ISDB-T", true, false, true, false);
            Controls.Add(m_measBar);
            ((DigitalVideoCommonMeasBar)m_measBar).InitializeValueChangedEvents(EventConnectionManager);
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        protected override void ProcessAmplitudeKey()
        {
            // The args array holds only this container and fills the panel's object[]
            // constructorArgs parameter.
            object[] args = { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ISDBTMonSpecAmpYScalePanelInfo), args));
        }
    }

    public class ISDBTMonSpecAmpYScalePanelInfo : MonSpecAmpYScalePanelInfo
	{
		public ISDBTMonSpecAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
		{
		}

        /// <summary>
        /// The Y-axis unit control is hidden after the base setup has run, so the base setup cannot
        /// undo the hiding.
        /// </summary>
        protected override void InitializePanel2()
	    {
	        base.InitializePanel2();

            _yAxisUnit.Visible = false;
	    }
	}

    public class PhaseNoiseMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public PhaseNoiseMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // ProcessFrequencyKey rebuilds the same activation info, including the
            // OnCreateMonFreqPanelInfo callback, so both routes relabel the center frequency key.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] { Measurement, false, false, new EventHandler(OnCreateMonFreqPanelInfo) });
            IsDynamic = true;
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] { Measurement, false, false, new EventHandler(OnCreateMonFreqPanelInfo) }));
        }

        protected override void ProcessInputOutputKey()
        {
            // The amplitude-correction key stays hidden unless MeasConfig reports support, in
            // which case it is shown as inactive.
            KeyState ampcorState = KeyState.Hidden;
            IMeasConfig appMeasConfig = this.m_data.SafeGet<IMeasConfig>("MeasConfig");

            if (appMeasConfig.SupportAmpcor)
                ampcorState = KeyState.Inactive;

            // Only the amplitude-correction slot varies; the other five arguments are fixed.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] { this, ampcorState, null, null, KeyState.Inactive, KeyState.Hidden }));
        }

        private void OnCreateMonFreqPanelInfo(object sender, EventArgs e)
        {
            // The callback receives the panel as an object, and any sender that is not a
            // FreqPanelInfo is ignored.
            if (sender is FreqPanelInfo)
            {
                FreqPanelInfo fpi = sender as FreqPanelInfo;

                // The center frequency key is relabeled, and both the key and the panel get their
                // own help contexts.
                fpi.CenterFrequencyKey.LabelText1 = "Carrier Freq";

                fpi.CenterFrequencyKey.HelpContext = 18503;

                fpi.HelpContext = 18508;
            }
        }

        protected override void CreateMeasurementBar()
        {
            // The bar's frequency label uses NameStringMeasBar.CarrierFreq, in line with the key
            // relabeled in OnCreateMonFreqPanelInfo.
            m_measBar = new CommonMeasBar(Measurement, false, false, NameStringMeasBar.CarrierFreq, false);

            Controls.Add(m_measBar);

            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }
    }

    public class TdscdmaMonitoSpecViewContainer : MonitorSpecViewContainer
    {
        public TdscdmaMonitoSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        protected override void CreateMeasurementBar()
        {
            m_measBar = new TdscdmaMeasBar(Measurement, true, true, true, true, true, true);

            Controls.Add(m_measBar);

            ((TdscdmaMeasBar)m_measBar).InitializeValueChangedEvents(EventConnectionManager);
        }

        protected override void ProcessInputOutputKey()
        {
            // This IO panel gets four arguments, unlike the six passed by the phase noise
            // container.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.IOPanelInfo),
                new object[] { this, KeyState.Disabled, null, KeyState.Hidden }));
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives three flags and no reference to this container.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.TriggerPanelInfoEx),
                new object[] { true, false, true }));
        }
    }

    public class WimaxMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public WimaxMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

#region Create measurement bar

        protected override void CreateMeasurementBar()
        {
            m_measBar = new WimaxMeasBar(Measurement, false, true, true);
            Controls.Add(m_measBar);
            ((WimaxMeasBar)m_measBar).InitializeValueChangedEvents(EventConnectionManager);
        }
#endregion Create measurement bar
    }

    public class WlanMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        public WlanMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        #region Create measurement bar

        protected override void CreateMeasurementBar()
        {
            m_measBar = new WlanMeasBar(Measurement);
            Controls.Add(m_measBar);
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }
        #endregion Create measurement bar
    }

    [DesignerCategory("")]
    public class LteAdvMonitorSpecViewContainer : McMonitorSpecViewContainer
    {
        /// <summary>
        /// freqPanelActiveInfo goes unchanged to the multi-carrier base, and this class only adds
        /// its measurement bar.
        /// </summary>
        public LteAdvMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo freqPanelActiveInfo)
            : base(theMeas, parentView, freqPanelActiveInfo)
        {
        }

        protected override void CreateMeasurementBar()
        {
            // The LTE-Advanced and TDD LTE-Advanced containers differ only in the bar type, with
            // the same flags.
            m_measBar = new LteAdvMeasBar(Measurement, true, false);

            Controls.Add(m_measBar);

            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }
    }

    public class TddLteAdvMonitorSpecViewContainer : McMonitorSpecViewContainer
    {
        public TddLteAdvMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo freqPanelActiveInfo)
            : base(theMeas, parentView, freqPanelActiveInfo)
        {
        }

        protected override void CreateMeasurementBar()
        {
            m_measBar = new TddLteAdvMeasBar(Measurement, true, false);

            Controls.Add(m_measBar);

            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }
    }

}
