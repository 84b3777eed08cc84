/*
 * A measurement bar for APD that shows the EMC standard in CellA1 and the mechanical attenuation
 * in CellG0. InitializeDataObject looks up both parameters, and InitializeValueChangedEvents
 * subscribes their handlers and runs each once so the cells are filled before any change arrives.
 * The base IF-gain and attenuation handlers are replaced with empty bodies.
 */
namespace Agilent.SA.Measurements.Apd {
	using System;
	using System.ComponentModel;

	using Agilent.SA.Application;
	using Agilent.SA.GpsaEngine;
	using Keysight.SA.Data;
	using Agilent.SA.Types;
	using Agilent.SA.Graph;
    using Agilent.SA.Dsp;



    /// <summary>
    /// APD measurement bar - provides access to main measurement setup parameters and control for the APD measurement 
    /// </summary>
    /// <remarks>
    /// This class contains the current setup of an APD measurement
    /// </remarks>
    [DesignerCategory("")]	// Fix for FxCop issue
    public class ApdMeasBar : CommonMeasBar {
        private IEnumParameter  m_emcStd;
        private IRelativeAmplitudeParameter m_atten;


		public ApdMeasBar(Agilent.SA.Application.IMeasurement meas) :base(meas, false, true, "Freq: ", false)
		{}

        protected override void InitializeDataObject()
        {	
            base.InitializeDataObject();
            //Retrieving the Acquisitions
            m_emcStd = this.DataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Names.EmcStandard);
            // Attenuation is read from the "Mechanical Atten" parameter by name.
            m_atten = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
        }

        /// <summary>
        /// Relies on InitializeDataObject having already filled m_emcStd and m_atten.
        /// </summary>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);
            eventConnectManager.Add(m_emcStd, OnEmcStandardValueChanged);
            eventConnectManager.Add(m_atten, OnAttenValueChanged);
            OnEmcStandardValueChanged(this, null);
            OnAttenValueChanged(this, null);
        }

        /// <summary>
        /// Overrides the base IF-gain and attenuation handlers with no action; the bar's
        /// attenuation text comes only from OnAttenValueChanged.
        /// </summary>
        protected override void OnIFGain_ValueChanged(object sender, System.EventArgs e)
        {
        }
        protected override void AttenChanged(object sender, System.EventArgs e)
        {
        }

        protected void OnEmcStandardValueChanged(object sender, System.EventArgs e)
        {
            // Values outside these three cases leave CellA1 unchanged.
            switch ((EmcStandard)this.m_emcStd.Value)
            {
                case EmcStandard.CISPR:
                    this.CellA1 = "CISPR";
                    break;
                case EmcStandard.MIL_STD:
                    this.CellA1 = "MIL";
                    break;
                case EmcStandard.None:
                    this.CellA1 = "";
                    break;
            }
        }
        protected void OnAttenValueChanged(object sender, System.EventArgs e) {
            // For example, a value of 10 shows "Atten: 10 dB".
            this.CellG0 = "Atten: " + this.m_atten.Value.ToString() + " dB";
        }

    } // Class ApdMeasBar

} // Namespace
