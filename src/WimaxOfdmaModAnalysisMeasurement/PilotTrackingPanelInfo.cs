/*
 * Builds the Pilot Tracking soft-key panel: three two-line rotary keys, each bound to one boolean
 * parameter (amplitude, phase and timing tracking) with On and Off choices.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;
using Keysight.SA.Application.Framework;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    // This panel provides access to PilotTracking setups.
    internal class PilotTrackingPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_trackAmpButton;
        private IRotarySoftKeyInfo m_trackPhaseButton;
        private IRotarySoftKeyInfo m_trackTimingButton;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="data">Data dictionary containing parameters that relate to the display.</param>
        public PilotTrackingPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Keys are bound to parameters here at construction, so the panel needs no event
            // wiring of its own.
            InitializeComponent();

        }


        // Initialize UI widget properties.
        private void InitializeComponent()
        {
            this.m_trackAmpButton = SoftKeyInfoFactory.CreateInstance(m_trackAmpButton);
            this.m_trackPhaseButton = SoftKeyInfoFactory.CreateInstance(m_trackPhaseButton);
            this.m_trackTimingButton = SoftKeyInfoFactory.CreateInstance(m_trackTimingButton);

            // 
            // m_trackAmpButton
            // 
            this.m_trackAmpButton.ButtonStyle = RotaryStyle.TwoLine;
            this.m_trackAmpButton.HelpContext = 20312;
            this.m_trackAmpButton.LabelText1 = "Track";
            this.m_trackAmpButton.LabelText2 = "Amplitude";
            this.m_trackAmpButton.Name = "m_trackAmpButton";
            this.m_trackAmpButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SetupPilotTrackAmplitude");
            this.m_trackAmpButton.AddElement("On", "Off");

            // 
            // m_trackPhaseButton
            // 
            this.m_trackPhaseButton.ButtonStyle = RotaryStyle.TwoLine;
            this.m_trackPhaseButton.HelpContext = 20313;
            this.m_trackPhaseButton.LabelText1 = "Track";
            this.m_trackPhaseButton.LabelText2 = "Phase";
            this.m_trackPhaseButton.Name = "m_trackPhaseButton";
            this.m_trackPhaseButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SetupPilotTrackPhase");
            this.m_trackPhaseButton.AddElement("On", "Off");

            // 
            // m_trackTimingButton
            // 
            this.m_trackTimingButton.ButtonStyle = RotaryStyle.TwoLine;
            this.m_trackTimingButton.HelpContext = 20314;
            this.m_trackTimingButton.LabelText1 = "Track";
            this.m_trackTimingButton.LabelText2 = "Timing";
            this.m_trackTimingButton.Name = "m_trackTimingButton";
            this.m_trackTimingButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SetupPilotTrackTiming");
            this.m_trackTimingButton.AddElement("On", "Off");

            // 
            // PilotTrackingPanel
            // 
            this.Add(m_trackAmpButton);
            this.Add(m_trackPhaseButton);
            this.Add(m_trackTimingButton);
            this.Name = "PilotTrackingPanel";
            this.Title = "Pilot Tracking";
            this.HelpContext = 20386;
        }

    } // PilotTrackingPanelInfo
}  // Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
