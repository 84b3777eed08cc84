/*
 * Amplitude soft panel for the IF monitor spectrum measurement, built on the shared amplitude
 * panel. ExtractArgs reads the measurement from constructor argument slot 3 and a window number
 * from slot 4. InitializePanel1 then passes that window number through the selectedWindow setter.
 * The setter points the reference level and scale-per-division keys at the frequency-scan
 * parameters or at the normal ones, and writes the window back into slot 4. Help topics are set
 * for the panel and its keys, and a preselector-centre press also clears the measurement's traces.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Measurements;
using Agilent.SA.Vsa;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
	public class AmplitudePanelInfo : Agilent.SA.Measurements.AmplitudePanelInfo
	{
        /// <summary>
        /// Assigned only when slot 3 is non-null; PreselCenterButtonClick dereferences it.
        /// </summary>
        private MonitorSpectrumMeasurement m_meas;
        /// <summary>
        /// Stays 0 when slot 4 is absent or null; the setter compares against 1 to pick the
        /// frequency-scan window.
        /// </summary>
        private int m_selectedWindow;
        public AmplitudePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        public int selectedWindow
        {
            set
            {
                IBooleanParameter freqScanGraphOn = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FreqScanGraphOn);
                // Example: with the frequency scan graph on, value 1 binds the FS parameters,
                // while value 2 (or any value when the graph is off) binds the normal ones.
                if (freqScanGraphOn.Value && value - 1 == 0)
                {
                    // Rebinding only happens when the base panel supports reference level;
                    // otherwise the window is just recorded below.
                    if (m_supportRefLevel)
                    {
                        m_refLevel.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevelFS);
                        m_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivisonFS);
                    }
                }
                else
                {
                    if (m_supportRefLevel)
                    {
                        m_refLevel.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel);
                        m_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivison);
                    }
                }
                // Writing the choice back into slot 4 keeps the argument array in step with the
                // window the keys are bound to.
                if ((ConstructorArgs).Length > 4)
                {
                    if((ConstructorArgs)[4] == null || (int)(ConstructorArgs)[4] != value)
                         ConstructorArgs[4] = value;
                }
            }
        }

		protected override void ExtractArgs()
		{
            base.ExtractArgs();
            if ((ConstructorArgs).Length > 3)
            {
                if ((ConstructorArgs)[3] != null)
                {
                    m_meas = (MonitorSpectrumMeasurement)(ConstructorArgs)[3];
                }
            }
            if ((ConstructorArgs).Length > 4)
            {
                if ((ConstructorArgs)[4] != null)
                {
                    m_selectedWindow = (int)(ConstructorArgs)[4];
                }
            }

		}
        protected override void InitializePanel1()
		{
            base.InitializePanel1();
            // Runs after the base initialization because the setter uses m_refLevel and
            // m_scalePerDiv, which the base panel provides.
            selectedWindow = m_selectedWindow;
		}
		protected override void AddHelpMapID()
		{
            base.AddHelpMapID();
            HelpContext = (int)HelpTopics.Mc_ifmon_amplitude;
            m_refLevel.HelpContext = (int)HelpTopics.Mc_ifmon_amp_ref_level;
            m_scalePerDiv.HelpContext = (int)HelpTopics.Mc_ifmon_amp_scale_per_div;
            m_refLevelOffset.HelpContext = (int)HelpTopics.Mc_ifmon_amp_ref_level_offset;
		}

        protected override void PreselCenterButtonClick(object sender, EventArgs e)
        {
            base.PreselCenterButtonClick(sender, e);
            // The traces are cleared after the base handler has re-centred the preselector.
            m_meas.ClearTraces();
        }
	}
}
