/*
 * Shows the WiMAX or WiBro OFDMA profile bandwidth in cell F2 of a measurement bar. The
 * constructor looks up the radio standard and the two profile parameters in the measurement's data
 * dictionary. InitializeValueChangedEvents points all three at one handler and calls it once. That
 * handler runs through ControlsHelper.SafeBeginInvoke, picks the WiMAX or WiBro profile by the
 * radio standard, and turns it into bandwidth text with the matching switch helper.
 */
namespace Agilent.SA.Measurements
{
#pragma warning disable 1591

    using System;
    using System.Windows.Forms;

    using Agilent.SA.Dsp;
    using Agilent.SA.Data;
    using Agilent.SA.FrameworkCore;
    using Agilent.SA.FrameworkPresentation;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.SystemInternal;
    using Agilent.SA.Types;

    using Agilent.SA.Application;
    using Agilent.SA.Utils;

    [System.ComponentModel.DesignerCategory("")]
    public class WimaxMeasBar : CommonMeasBar
    {

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Chooses which of the two profile parameters below feeds F2.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_OfdmaStandard;
        private Keysight.SA.Data.IEnumParameter m_WimaxOfdmaProfile;
        private Keysight.SA.Data.IEnumParameter m_WiBroProfile;
        /// <summary>
        /// Kept so the data dictionary can be reached during construction.
        /// </summary>
        IMeasurement m_meas;

        #region public member methods from EM Application type...
        /// <summary>
        /// Sets the inherited base-station device string, then looks up the OFDMA parameters.
        /// </summary>
        public WimaxMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq) :
                base(meas, radioStandard, radioDevice, chFreq)
        {
            m_meas = meas;
            m_deviceStrBS = NameStringMeasBar.DeviceBS;
            InitializeComponent();
            InitializeWiMaxMeasBar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        private void InitializeWiMaxMeasBar()
        {
            // Each as cast leaves a field null when its entry is not an enum parameter; an
            // exception stops the remaining lookups.
            try
            {
                m_OfdmaStandard = ((IDataContainer)m_meas).DataDictionary["WimaxOfdmaRadioStd"] as Keysight.SA.Data.IEnumParameter;
                m_WimaxOfdmaProfile = ((IDataContainer)m_meas).DataDictionary["WimaxOfdmaPredefY05"] as Keysight.SA.Data.IEnumParameter;
                m_WiBroProfile = ((IDataContainer)m_meas).DataDictionary["WimaxOfdmaPredefWiBro"] as Keysight.SA.Data.IEnumParameter;

            }
            catch (Exception objExcep)
            {
                // Logs the whole exception text, not just its message.
                MessageLogger.Instance.Publish("MeasCommonMeasBar.InitializeDataObject", System.Diagnostics.EventLogEntryType.Error, objExcep.ToString());
            }
        }

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            // One handler serves all three parameters because F2 depends on the standard and on
            // whichever profile it selects; parameters that were not found are not hooked.
            if (m_OfdmaStandard != null)
                eventConnectManager.Add(m_OfdmaStandard, OnOfdmaProfile_ValueChanged);
            if (m_WimaxOfdmaProfile != null)
                eventConnectManager.Add(m_WimaxOfdmaProfile, OnOfdmaProfile_ValueChanged);
            if (m_WiBroProfile != null)
                eventConnectManager.Add(m_WiBroProfile, OnOfdmaProfile_ValueChanged);

            // The direct call fills F2 from the current values; the handler does not read its
            // sender argument.
            OnOfdmaProfile_ValueChanged(m_WimaxOfdmaProfile, EventArgs.Empty);
        }

        private void OnOfdmaProfile_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Only the WiMAX standard uses the Y05 profile; any other standard value falls
                // through to the WiBro profile.
                if ((WimaxOfdmaRadioStandard)m_OfdmaStandard.Value == WimaxOfdmaRadioStandard.WiMAX)
                {
                    // Example: a WiMAX profile of PredefBW05_10 gives NameStringMeasBar.Profile
                    // followed by "10 MHz".
                    CellF2 = NameStringMeasBar.Profile + GetNominalBwWiMax((WimaxOfdmaPredefBW05)m_WimaxOfdmaProfile.Value);
                }
                else
                {
                    CellF2 = NameStringMeasBar.Profile + GetNominalBwWiBro((WimaxOfdmaPredefWibro)m_WiBroProfile.Value);
                }
            });
        }

        /// <summary>Function for getting the nominal bandwidth value for WiMax</summary>
        private string GetNominalBwWiMax(WimaxOfdmaPredefBW05 profile)
        {
            // Each listed profile maps to its bandwidth text; an unlisted value returns an empty
            // string, which leaves F2 showing only the profile prefix.
            string strBandwidth = "";

            switch (profile)
            {
                case WimaxOfdmaPredefBW05.PredefBW05_1_25:
                    strBandwidth = "1.25 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_3_5:
                    strBandwidth = "3.5 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_5:
                    strBandwidth = "5 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_7:
                    strBandwidth = "7 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_8_75:
                    strBandwidth = "8.75 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_10:
                    strBandwidth = "10 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_14:
                    strBandwidth = "14 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_15:
                    strBandwidth = "15 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_17_5:
                    strBandwidth = "17.5 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_20:
                    strBandwidth = "20 MHz";
                    break;
                case WimaxOfdmaPredefBW05.PredefBW05_28:
                    strBandwidth = "28 MHz";
                    break;

                default:
                    strBandwidth = "";
                    break;
            }
            return strBandwidth;
        }

        /// <summary>Function for getting the nominal bandwidth value for WiBro</summary>
        private string GetNominalBwWiBro(WimaxOfdmaPredefWibro profile)
        {
            // Each WiBro profile maps to the text below, e.g. Predef_20MHz gives "8.75 MHz";
            // unlisted values give an empty string.
            string strBandwidth = "";
            switch (profile)
            {
                case WimaxOfdmaPredefWibro.Predef_10MHz:
                    strBandwidth = "4.375 MHz";
                    break;
                case WimaxOfdmaPredefWibro.Predef_20MHz:
                    strBandwidth = "8.75 MHz";
                    break;
                case WimaxOfdmaPredefWibro.Predef_38MHz:
                    strBandwidth = "17.5 MHz";
                    break;
                default:
                    strBandwidth = "";
                    break;
            }
            return strBandwidth;
        }


    }
#pragma warning restore 1591

}
