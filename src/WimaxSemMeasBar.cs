/*
 * Measurement bar for SEM under WiMAX or WiBro. It adds a profile-bandwidth readout in CellF2 to
 * the averaging text in CellF1. The constructor stores the measurement, then looks up the radio
 * standard, the two profile parameters and the averaging parameters by name.
 * InitializeValueChangedEvents routes changes of any of the three profile-related parameters
 * through an EventConnectionManager to one handler, then calls that handler once so CellF2 starts
 * filled. The handler marshals onto the control's thread and, depending on the standard, formats
 * the WiMAX or the WiBro profile as a nominal bandwidth string.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentationCommon;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.SystemInternal;
using System.Diagnostics;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Summary description for WimaxSemMeasBar.
	/// </summary>
	[DesignerCategory("")]	
	public class WimaxSemMeasBar : CommonMeasBar
	{
		private System.ComponentModel.Container components = null;

        private IEnumParameter m_OfdmaStandard;
        private IEnumParameter m_WimaxOfdmaProfile;
        private IEnumParameter m_WiBroProfile;
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;

        /// <summary>
        /// Stored in the constructor before InitializeWiMaxMeasBar reads its DataDictionary.
        /// </summary>
        private IMeasurement m_meas;

        public WimaxSemMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq )
			: base (meas, radioStandard, radioDevice, chFreq)
        {
            m_meas = meas;
            // Replaces the inherited base-station device string with NameStringMeasBar.DeviceBS.
            m_deviceStrBS = NameStringMeasBar.DeviceBS;

            InitializeComponent();
            InitializeWiMaxMeasBar();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion

        private void InitializeWiMaxMeasBar()
        {
            // An exception during lookup is logged and swallowed. Fields assigned before it keep
            // their values, and later ones stay null.
            try
            {
                m_OfdmaStandard = m_meas.DataDictionary["WimaxOfdmaRadioStd"] as IEnumParameter;
                m_WimaxOfdmaProfile = m_meas.DataDictionary["WimaxOfdmaPredefY05"] as IEnumParameter;
                m_WiBroProfile = m_meas.DataDictionary["WimaxOfdmaPredefWiBro"] as IEnumParameter;
                m_averageState = m_meas.DataDictionary["SemAverageState"] as IBooleanParameter;
                m_averageNumber = m_meas.DataDictionary["SemAverageNumber"] as IIntParameter;
                m_averagePercentage = m_meas.DataDictionary["SemAveragePercentage"] as IDoubleParameter;
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("MeasCommonMeasBar.InitializeDataObject",
                     EventLogEntryType.Error, e.ToString());
            }
        }

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            // Only parameters that were found are subscribed, and all three share the same
            // handler.
            if (m_OfdmaStandard != null)
            {
                eventConnectManager.Add(m_OfdmaStandard, OnOfdmaProfile_ValueChanged);
            }
            if (m_WimaxOfdmaProfile != null)
            {
                eventConnectManager.Add(m_WimaxOfdmaProfile, OnOfdmaProfile_ValueChanged);
            }
            if (m_WiBroProfile != null)
            {
                eventConnectManager.Add(m_WiBroProfile, OnOfdmaProfile_ValueChanged);
            }

            // Initial call so CellF2 shows the current profile before any value changes; the
            // handler ignores sender.
            OnOfdmaProfile_ValueChanged(m_WimaxOfdmaProfile, EventArgs.Empty);
        }

        private void OnOfdmaProfile_ValueChanged(object sender, EventArgs e)
        {
            // SafeBeginInvoke queues the update on the control's thread. The parameter values are
            // read when the delegate runs, not when the event fired.
            Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // The WiMAX standard uses the Y05 profile; any other standard uses the WiBro
                // profile. For example, WiMAX with Y05_10MHz gives Profile followed by "10 MHz".
                if ((WimaxOfdmaRadioStandard)m_OfdmaStandard.Value == WimaxOfdmaRadioStandard.Wimax)
                {
                    CellF2 = NameStringMeasBar.Profile + GetNominalBwWiMax((WimaxOfdmaPredefBW05) m_WimaxOfdmaProfile.Value);
                }
                else
                {
                    CellF2 = NameStringMeasBar.Profile + GetNominalBwWiBro((WimaxOfdmaPredefWibro) m_WiBroProfile.Value);
                }
            }));
        }

        /// <summary>
        /// Maps each of the eleven listed Y05 profiles to its bandwidth text. Any other value gives
        /// an empty string, so CellF2 shows only the Profile label.
        /// </summary>
        private string GetNominalBwWiMax(WimaxOfdmaPredefBW05 profile)
        {
            string nominalBw = "";
            switch(profile)
            {
                case WimaxOfdmaPredefBW05.Y05_1_25MHz:
                    nominalBw = "1.25 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_3_5MHz:
                    nominalBw = "3.5 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_5MHz:
                    nominalBw = "5 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_7MHz:
                    nominalBw = "7 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_8_75MHz:
                    nominalBw = "8.75 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_10MHz:
                    nominalBw = "10 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_14MHz:
                    nominalBw = "14 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_15MHz:
                    nominalBw = "15 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_17_5MHz:
                    nominalBw = "17.5 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_20MHz:
                    nominalBw = "20 MHz";
                    break;
                case WimaxOfdmaPredefBW05.Y05_28MHz:
                    nominalBw = "28 MHz";
                    break;
                default:
                    nominalBw = "";
                    break;
            }
            return nominalBw;
        }

        /// <summary>
        /// Only three WiBro profiles are mapped. Any other value returns an empty string.
        /// </summary>
        private string GetNominalBwWiBro(WimaxOfdmaPredefWibro profile)
        {
            string nominalBw = "";
            switch (profile)
            {
                case WimaxOfdmaPredefWibro.Wibro4_375MHz:
                    nominalBw = "4.375 MHz";
                    break;
                case WimaxOfdmaPredefWibro.Wibro8_75MHz:
                    nominalBw = "8.75 MHz";
                    break;
                case WimaxOfdmaPredefWibro.Wibro17_5MHz:
                    nominalBw = "17.5 MHz";
                    break;
                default:
                    nominalBw = "";
                    break;
            }
            return nominalBw;
        }
        public override void DrawCounts()
        {
            // Same averaging text as the plain SEM bar: for example, "Avg: 40% of 10" when
            // averaging is on, and an empty cell when it is off.
            if (m_averageState.Value)
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            else
                CellF1 = "";
        }
    }
}
